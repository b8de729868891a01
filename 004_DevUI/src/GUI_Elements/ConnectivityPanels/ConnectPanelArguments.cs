/*
 * An immutable pair of the clean-up scope and the connection communication that every panel
 * factory receives. A default instance holds null for both.
 */
#region

using DallaDex.Communication;

#endregion

namespace DevUI.GUI_Elements.ConnectivityPanels;

public struct ConnectPanelArguments
{
    public ConnectPanelArguments(NorleRo.CleanUp.IScope scope, IConnectComm comm)
    {
        Scope = scope;
        Comm = comm;
    }

    public NorleRo.CleanUp.IScope Scope { get; }

    public IConnectComm Comm { get; }
}
