namespace DevUI.WinForms
{
    /// <summary>
    /// A clickable control: caption, enablement and click handler come from IControl.
    /// </summary>
    public interface IButton : IControl
    {
    }
}
