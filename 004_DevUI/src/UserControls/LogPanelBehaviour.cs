/*
 * Binds the rich-text behaviour to a log panel's rich text box and keeps a reference to the panel.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

using DevUI.Logging;

public class LogPanelBehaviour : RichtTextBehaviour
{
    private readonly LogPanel logPanel;

    public LogPanelBehaviour(LogPanel logPanel) : base(logPanel.RichTextBox)
    {
        this.logPanel = logPanel;

    }
}
