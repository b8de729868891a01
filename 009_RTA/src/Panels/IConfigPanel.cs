/*
 * Requires every config panel to expose the shared time panel and a config tree view.
 */
namespace RTA.Panels {
    public interface IConfigPanel {
        SharedPanels.TimePanel Time { get; }
        DevUI.Bindings.ITreeView ConfigTree { get; }
    }
}
