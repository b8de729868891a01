namespace LanmeDex.Data
{
    /// <summary>
    /// A drop-off page's two timer fields, read either as dates (AbsoluteDropTime) or as runtimes
    /// (RelativeDropTime).
    /// </summary>
    public interface IDropOffTime
    {
    }
}
