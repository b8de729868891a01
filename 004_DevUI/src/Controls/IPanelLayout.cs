/*
 * Defines three panel sizing modes and an interface that reports which mode a panel uses.
 */
namespace DevUI.Controls
{
    public enum PanelSizeType
    {
        AutoSize,
        FixedSize,
        Fill
    }

    public interface IPanelLayout
    {
        public PanelSizeType PanSizeType { get; }
    }
}
