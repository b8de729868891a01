using DevUI.WinForms;

namespace DevUI.UserControls;

public interface ITaskControl
{
    IButton Start { get; }
    IButton Abort { get; }
    /// <summary>
    /// Shows either the progress or an error message.
    /// </summary>
    ILabel Info { get; } // progress information (write 10/50) or (error)
}
