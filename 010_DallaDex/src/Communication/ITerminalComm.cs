namespace DallaDex.Communication
{
    /// <summary>
    /// Access to a terminal: the collar list it holds and its firmware.
    /// </summary>
    public interface ITerminalComm : ITerminalCommSlim, IFirmwareComm
    {
    }
}
