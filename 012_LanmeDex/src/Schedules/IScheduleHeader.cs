/*
 * Declares the header properties for a schedule's payload check value, payload length, and
 * skip-count flag.
 */
namespace LanmeDex.Schedules;
public interface IScheduleHeader
{
    public short PayloadCRC { get; set; }
    public short PayloadLength{ get; set; }
    public bool HasSkipCount { get; set; }
}
