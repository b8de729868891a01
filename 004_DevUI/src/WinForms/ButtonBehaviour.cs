/*
 * Adapts a WinForms Button, or any control, to IButton on top of ControlBehaviourBase.
 */
using System;
using NorleRo.Reactive;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;
namespace DevUI.WinForms
{
    public class ButtonBehaviour : ControlBehaviourBase, IButton
	{
		public ButtonBehaviour(System.Windows.Forms.Button button) : base(button)
		{
		}
		public ButtonBehaviour(System.Windows.Forms.Control c) : base(c)
		{
		}

        /// <summary>
        /// Passes this wrapper to a callback so callers can configure it inline.
        /// </summary>
        public void Set(Action<IButton> self)
        {
            self(this);
        }
    }
}
