/*
 * Holds a drop-off time as two optional dates, one for firing and one for configuration.
 */
using System;

namespace LanmeDex.Data
{
    public record class AbsoluteDropTime(DateTime? FireDate,DateTime? ConfigDate) : IDropOffTime;
}
