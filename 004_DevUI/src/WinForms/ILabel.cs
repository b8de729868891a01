namespace DevUI.WinForms
{
    /// <summary>
    /// A control that shows a caption; text and formatting come from IControl.
    /// </summary>
    public interface ILabel : IControl
    {
    }
}
