/*
 * Pairs a batch input text box with a batch tree view.
 */
using DevUI.Bindings;
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData;

public interface IBatchTreePanel
{
    ITextBox BatchInput { get; }
    ITreeView BatchTree { get; }
}
