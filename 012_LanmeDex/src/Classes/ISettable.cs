/*
 * Declares a generic contract for storing and reading back one TValue.
 */
namespace LanmeDex.Classes;

public interface ISettable<TValue> {
    void Set(TValue value);
    TValue Get();
}
