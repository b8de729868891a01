/*
 * Wraps the designer's button, search text box and read-only rich text box behind the panel's
 * interface properties, so other code can drive the add-parameter search panel without using
 * WinForms types.
 */
using DevUI.WinForms;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.UserControls.ConfigurationPresets.AddParameter;

public partial class SelectParameterPanel : UserControl, ISelectParameterPanel
{
    public IButton AddButton { get; }
    public ITextBox Search { get; }

    public ITextField Results { get; }

    public SelectParameterPanel()
    {
        // InitializeComponent must run first: it creates button1, textBox1 and richTextBox1, which
        // the wrappers below take.
        InitializeComponent();
        AddButton = ControlBehaviourFactory.AsInterface(button1);
        Search = ControlBehaviourFactory.AsInterface(textBox1);
        Results = ControlBehaviourFactory.AsInterface(richTextBox1);
    }
}
