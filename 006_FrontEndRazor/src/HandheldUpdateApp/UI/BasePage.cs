using FrontEnd.Razor.Base;

namespace HandheldUpdateApp.UI
{
    /// <summary>
    /// The half of BasePage that its markup held: the view it derives from and the handle it injects.
    /// </summary>
    public partial class BasePage : ComponentView
    {
        public interface dependency { }
    }
}
