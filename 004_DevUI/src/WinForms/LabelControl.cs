/*
 * Thin wrappers that give a WinForms Control the label and text box behaviour of the shared base
 * class.
 */
using System.Windows.Forms;

namespace DevUI.WinForms;

public class LabelControl : ControlBehaviourBase, ILabel {
    public LabelControl(Control label) : base(label) { }
}

public partial class TextBoxControl : ControlBehaviourBase, ITextBox {
    public TextBoxControl(Control label) : base(label) { }
}
