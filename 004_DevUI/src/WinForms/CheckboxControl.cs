/*
 * Adapts WinForms check boxes and radio buttons to the UI interfaces. A text checkbox keeps its
 * text box enabled only while the box is checked. A radio button pushes its checked state into a
 * subject that observers read through CheckedChanged.
 */
using System;
using System.Reactive.Subjects;
using System.Windows.Forms;
using NorleRo.CleanUp;

namespace DevUI.WinForms
{
    public class TextCheckboxControl : CheckboxBehaviour, ITextCheckbox
    {
        public ITextBox Input { get; }
        public TextCheckboxControl(CheckBox checkbox, TextBox textbox) : base(checkbox)
        {
            Input = textbox.AsInterface();
            // Copies the current state once, because the handler below fires only on later
            // changes.
            Input.IsEnabled = this.IsChecked;
            checkbox.CheckedChanged += (ss, ee) => Input.IsEnabled = checkbox.Checked;
        }
    }

    public class RadioButtonControl : ControlBehaviourBase, ICheckBox
    {
        /// <summary>
        /// Set only while the IsChecked setter writes to the control, so the CheckedChanged handler
        /// can tell a code-driven change from a user click.
        /// </summary>
        private bool changing  = false;   
        private Subject<bool> subject = new Subject<bool>();
        private readonly RadioButton radioButton;
        public bool IsChecked { get => radioButton.Checked; set => Invoke(() => {changing = true; radioButton.Checked = value; changing = false;}); }
        public IObservable<bool> CheckedChanged => subject;

        /// <summary>
        /// As in RadioButtonBehaviour: the value is published only when sendEvent is true.
        /// </summary>
        public void SetChecked(bool isChecked, bool sendEvent = true)
        {
            this.IsChecked = isChecked;
            if (sendEvent)
            {
                this.subject.OnNext(isChecked);
            }
        }

        public RadioButtonControl(RadioButton radioButton) : base(radioButton)
        {
            this.radioButton = radioButton;
            radioButton.CheckedChanged += (ss, ee) =>
            {
                // A user change is always published. A change made through IsChecked is published
                // again here unless the button has focus, so SetChecked can publish the same value
                // twice.
                if (!changing || !radioButton.Focused) subject.OnNext(IsChecked);
            };
        }
    }
}
