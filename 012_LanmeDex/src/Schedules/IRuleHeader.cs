namespace LanmeDex.Schedules;
/// <summary>
/// Header that gives how many sequences the rule holds.
/// </summary>
public interface IRuleHeader
{
    /// <summary>
    /// Amount of sequences in the rules.
    /// </summary>
    byte AmountSequences { get; set; }
}
