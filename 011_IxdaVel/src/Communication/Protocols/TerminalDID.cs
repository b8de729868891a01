namespace IxdaVel.Communication.Protocols;

/// <summary>
/// Terminal devices are a standardized device, and their identifiers will always be the same.
/// </summary>
public enum TerminalDID
{
    /// <summary>
    /// Handheld terminal's virtual serial port interface's device ID (0x00 0x10)
    /// </summary>
    Handheld = 0x0010,
    /// <summary>
    /// Release transmitter virtual serial port interface's device ID (0x00 0xD0)
    /// </summary>
    ReleaseTransmitter = 0x00D0
}
