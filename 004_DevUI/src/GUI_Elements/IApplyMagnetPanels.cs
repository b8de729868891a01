/*
 * Panel contracts that each expose an IProcessingPanel: the basic panel adds an info field and a
 * retry button, and the log variant adds auto-retry, clear-log and abort.
 */
using DevUI.Controls;
using DevUI.WinForms;

namespace DevUI.GUI_Elements;

public interface IApplyMagnetPanel : IHasProcessingPanel
{
    ITextField Info { get; }
    IButton Retry { get; }
}

/// <summary>
/// Lists IHasProcessingPanel again, although IApplyMagnetPanel already brings it in.
/// </summary>
public interface IApplyMagnetLogPanel : IApplyMagnetPanel, IHasProcessingPanel
{
    ICheckBox AutoRetry { get; }
    IButton ClearLog { get; }
    IButton Abort { get; }
}

public interface IHasProcessingPanel
{
    IProcessingPanel Processing { get; }
}

public interface IProcessingPanel
{
    IProgressBar BarProgress { get; }
    void SetColor(System.Drawing.Color color);
    void ResetColor();

    void IsVisible(bool isVisible);
}
