/*
 * A fixed-size user control that shows read-only rich text and grows its height to fit whatever is
 * assigned to PanelText. Setting Color recolours both the holder panel and the text box, each
 * through its own ControlColorChanger.
 */
using DevUI.Extensions;
using DevUI.WinForms;

namespace DevUI.Controls.LayoutPanels
{
    public partial class TextPanel : UserControl, IPanelLayout
    {
        private ControlColorChanger colorChanger;
        private ControlColorChanger textColorChanger;
        public string PanelText { get => rtb_Text.Text; set => setText(value); }
        public Font PanelFont { get => rtb_Text.Font; set => rtb_Text.Font = value; }
        public Color Color { set { colorChanger.setColor(value); textColorChanger.setColor(value); } }
        public PanelSizeType PanSizeType => PanelSizeType.FixedSize;
        public TextPanel()
        {
            InitializeComponent();
            colorChanger = new ControlColorChanger(pan_holder);
            // Copying the holder's background makes the borderless text box blend into the panel.
            rtb_Text.BackColor = pan_holder.BackColor;
            textColorChanger = new ControlColorChanger(rtb_Text);
        }
        public TextPanel(string text) : this() { PanelText = text; }
        public TextPanel(string text, Color color) : this(text) { Color = color; }
        public TextPanel(Color color) : this() { Color = color; }
        public void SetMaxHeight(int Height) { ; }
        void setText(string value)
        {
            rtb_Text.Text = value;
            // The measurement is constrained to the control's current size.
            Size result = TextRenderer.MeasureText(rtb_Text.Text, rtb_Text.Font, Size);
            // Estimates how many lines the text wraps to, for example a measured width of 700 in a
            // 345-wide panel gives 700/345+1 = 3; three times the measured height plus 10 is
            // passed to AddHeightExt.
            int layers = result.Width / Size.Width + 1;
            this.Size = Size.AddHeightExt(layers * result.Height + 10);
        }
    }
}
