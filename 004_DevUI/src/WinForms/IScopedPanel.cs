namespace DevUI.WinForms
{
    /// <summary>
    /// A panel whose controls are public IButton (and other control interface) properties, so they
    /// can be collected by reflection.
    /// </summary>
    public interface IScopedPanel
    {
    }
}
