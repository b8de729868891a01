/*
 * Minimal contract exposing whether an operation succeeded through Success.
 */
namespace NorleRo.Classes;

public interface IHasResult
{
    bool Success { get; }
}
