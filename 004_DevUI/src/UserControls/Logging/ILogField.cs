/*
 * Text field for logs that exposes an int ClearThreshold.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.Logging;

public interface ILogField: ITextField
{
    int ClearThreshold { get; }
}
