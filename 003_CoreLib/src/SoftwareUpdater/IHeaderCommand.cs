namespace SoftwareUpdater;

/// <summary>
/// A command message whose type carries the header (protocol and version) that announces it.
/// </summary>
public interface IHeaderCommand
{
    static abstract ProcessMessage.CommandHeader Header { get; }
}
