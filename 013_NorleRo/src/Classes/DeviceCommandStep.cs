/*
 * A record holding one wait period, printed as a number of seconds.
 */
namespace NorleRo.Classes;

public record DeviceCommandStep(int WaitPeriod)
{
    public override string ToString() => $"Wait {WaitPeriod} seconds";
}
