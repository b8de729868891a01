/*
 * Exposes whether the implementer is currently in an update.
 */
namespace DevUI.Classes
{
    public interface ILocking
    {
        bool IsUpdating { get; }
    }
}
