/*
 * Exposes the IPanelSizeLayout that describes how its panel is sized.
 */
namespace DevUI.Controls
{
    public interface IHavePanelSizeLayout
    {
        public IPanelSizeLayout PanelLayout { get; }
    }
}
