/*
 * Exposes a software-update panel: version labels, update and abort buttons, and progress display.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.SoftwareUpdates;

public interface ISoftwareUpdatePanel {
    record query(ILabel Installed, ILabel Current, IButton DoUpdate, IButton Abort);
    query Query { get; }

    Action ShowProgress { get; }

    ILabel ProgressMessage { get;  }
}
