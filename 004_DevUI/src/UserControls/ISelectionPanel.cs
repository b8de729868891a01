/*
 * Exposes a pre-selection tree, a selection tree and a button that inverts the pre-selection.
 */
namespace DevUI.UserControls
{
    public interface ISelectionPanel
    {
        public WinForms.IButton InvertPreSelection { get; }
        public Bindings.ITreeView PreSelectionTree { get; }
        public Bindings.ITreeView SelectionTree { get; }
    }
}
