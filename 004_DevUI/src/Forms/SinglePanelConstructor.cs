/*
 * Supplies one existing control as a form's content and returns that same instance from every
 * BuildPanel call. Its layout is a fixed-size layout over the control, and a non-empty name
 * replaces the default title.
 */
using DevUI.Controls;

namespace DevUI.Forms;

public class SinglePanelConstructor : IFormConstructor
{
    public virtual Size? FormSize => null;
    public string FormTitle { get; } = "Form 1";
    public IPanelSizeLayout PanelLayout { get; }

    private readonly Control panel;
    public SinglePanelConstructor(Control panel, string name = "")
    {
        this.panel = panel;
        if (name != "") FormTitle = name;
        PanelLayout = new FixedSizeLayout(panel);
    }
    public Control BuildPanel() => panel;
    ConstructedPanel IFormConstructor.BuildPanel() => BuildPanel();
    public void OnFormCreated()
    {
    }
    public void Dispose()
    {
    }
}
