/*
 * Exposes a PerformanceTimer through a read-only Timer property.
 */
namespace NorleRo.Classes;

public interface IHasTimer
{
    PerformanceTimer Timer { get; }
}
