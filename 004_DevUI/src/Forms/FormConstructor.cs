/*
 * Builds a form's content by calling the supplied factory on each BuildPanel call, so every call
 * yields whatever the factory returns. The title stays at its default unless a name is given;
 * FormSize is null, and OnFormCreated and Dispose do nothing.
 */
using DevUI.Controls;

namespace DevUI.Forms;

public class FormConstructor : IFormConstructor
{
    public string FormTitle { get; } = "App Form";
    public virtual Size? FormSize => null;
    private readonly Func<Control> buildControl;
    public FormConstructor(Func<Control> buildControl)
    {
        this.buildControl = buildControl;
    }

    public FormConstructor(string name, Func<Control> buildControl) : this(buildControl)
    {
        FormTitle = name;
    }
    public Control BuildPanel()
    {
        return buildControl();
    }
    /// <summary>
    /// The interface version relies on Control converting implicitly to ConstructedPanel.
    /// </summary>
    ConstructedPanel IFormConstructor.BuildPanel() => BuildPanel();
    public void OnFormCreated()
    {
    }
    public void Dispose()
    {
    }
}
