namespace DevUI.FormBuilders;

/// <summary>
/// What an application form keeps in the user settings under its own key.
/// </summary>
public class FormSettings
{
    /// <summary>
    /// Width and height of the form in its last normal window state.
    /// </summary>
    public int[] WindowSize { get; set; }
}
