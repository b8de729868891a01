/*
 * Wraps any WinForms control as an ILabel, with all behaviour coming from ControlBehaviourBase.
 */
using NorleRo.Reactive;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;
namespace DevUI.WinForms
{
    public class LabelBehaviour : ControlBehaviourBase, ILabel
	{
		public LabelBehaviour(System.Windows.Forms.Control label) : base(label)
		{
		}
	}
}
