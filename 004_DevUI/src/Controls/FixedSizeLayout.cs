/*
 * Describes how a panel should be sized: a size type plus minimum and initial sizes. The
 * constructors take these from a control's current size, from that size combined with an extra
 * size, or from a given size.
 */
using DevUI.Extensions;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.Controls
{
    public class FixedSizeLayout : IPanelSizeLayout
    {
        public PanelSizeType PanSizeType { get; set; }
        public Size MinimumSize { get; private set; } = new Size(0,0);

        public Size InitialSize { get; private set; } = new Size(0,0);

        /// <summary>
        /// Leaves PanSizeType at its default value and both sizes at 0 by 0.
        /// </summary>
        public FixedSizeLayout() { }

        public FixedSizeLayout(Control panel)
        {
            PanSizeType = PanelSizeType.FixedSize;
            MinimumSize = panel.Size;
            InitialSize = panel.Size;
        }

        public FixedSizeLayout(Control panel, Size MinimSize) : this(panel) 
        {
            MinimumSize = MinimumSize.AddFormSizesExt(MinimSize);
            InitialSize = MinimumSize.AddFormSizesExt(MinimSize);
        }

        /// <summary>
        /// PanSizeType keeps its default value here.
        /// </summary>
        public FixedSizeLayout(Size size)
        {
            MinimumSize = size;
            InitialSize = size;
        }
    }
}
