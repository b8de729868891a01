/*
 * Holds a drop-off time as two optional runtimes, one for firing and one for configuration.
 */
using System;

namespace LanmeDex.Data
{
    public record class RelativeDropTime(TimeSpan? FireRuntime, TimeSpan? ConfigRuntime) : IDropOffTime;
}
