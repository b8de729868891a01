/*
 * Runs the subclass-supplied _saveState action on Dispose unless SaveStateOnExit is turned off.
 */
namespace DevUI.UserControls;
public class SaveStateView : BaseView {
    public bool SaveStateOnExit { get; set; } = true;
    protected Action _saveState = () => { };

    public override void Dispose() {
        if (SaveStateOnExit) _saveState();
        base.Dispose();
    }
}
