/*
 * Adapts WinForms check boxes and radio buttons to ICheckBox, exposing the checked state both as a
 * property and as an observable stream. A changing flag lets writes through IsChecked skip the
 * control's CheckedChanged echo, while SetChecked can emit the value explicitly.
 * CheckBoxExtensions links an ICheckBox both ways with a Changeable<bool>.
 */
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public class CheckboxBehaviour : ControlBehaviourBase, ICheckBox
    {
        private System.Windows.Forms.CheckBox checkbox;
        private System.Windows.Forms.RadioButton radioButton;
        public bool IsChecked 
        { 
            get => checkbox != null ? checkbox.Checked : radioButton.Checked;
            // changing is true only while the write runs, so the CheckedChanged handler it
            // triggers does not publish. The getter reads the control without Invoke.
            set => Invoke(() => {changing = true; if (checkbox != null) checkbox.Checked = value; else radioButton.Checked = value; changing = false; });

        }
        public IObservable<bool> CheckedChanged => subject;
        Subject<bool> subject = new();
        bool changing;
        /// <summary>
        /// This constructor wraps a RadioButton; IsChecked and CheckedChanged use it in place of a CheckBox.
        /// </summary>
        public CheckboxBehaviour(System.Windows.Forms.RadioButton radioButton): base(radioButton)
        {
            this.radioButton = radioButton;
            radioButton.CheckedChanged += (ss, ee) => 
            {
                if(!changing)
                    subject.OnNext(this.IsChecked); 
            };
        }
        public CheckboxBehaviour(System.Windows.Forms.CheckBox checkbox): base(checkbox)
        {
            this.checkbox = checkbox;
            checkbox.CheckedChanged += (ss, ee) => 
            {
                if(!changing)
                    subject.OnNext(this.IsChecked); 
            };
        }

        /// <summary>
        /// When sendEvent is true, this publishes isChecked directly to subscribers, even if the
        /// control already had that state.
        /// </summary>
        public void SetChecked(bool isChecked, bool sendEvent = true)
        {
            this.IsChecked = isChecked;
            if (sendEvent)
            {
                this.subject.OnNext(isChecked);
            }
        }
    }
    /// <summary>
    /// Follows the same pattern as CheckboxBehaviour, but is dedicated to a RadioButton.
    /// </summary>
    public class RadioButtonBehaviour : ControlBehaviourBase, ICheckBox
    {
        private System.Windows.Forms.RadioButton radioButton;
        public bool IsChecked
        {
            get => radioButton.Checked;
            set => Invoke(() => { changing = true; radioButton.Checked = value; changing = false; });

        }
        public IObservable<bool> CheckedChanged => subject;
        Subject<bool> subject = new();

        public void SetChecked(bool isChecked, bool sendEvent = true)
        {
            this.IsChecked = isChecked;
            if (sendEvent)
            {
                this.subject.OnNext(isChecked);
            }
        }
        bool changing;
        public RadioButtonBehaviour(System.Windows.Forms.RadioButton control) : base(control)
        {
            this.radioButton = control;
            radioButton.CheckedChanged += (ss,ee) => 
                {
                    if(!changing)
                        subject.OnNext(this.IsChecked); 
                };
        }
    }

    public static class CheckBoxExtensions
    {
        /// <summary>
        /// Registers the sync subscriptions with owner so their lifetime follows it.
        /// </summary>
        public static Changeable<bool> AsProperty(this ICheckBox self, IScope owner)
        {
            var prop = self.AsProperty(out var syncDisposable);
            owner.AddDisposable(syncDisposable);
            return prop;
        }
        /// <summary>
        /// Keeps the property and the check box in step. A check-box notification sets isUpdating
        /// before prop.Set, so the property handler sees the flag, clears it and returns instead of
        /// writing the value back. For example, when the user ticks the box, true flows into prop
        /// and the box is not set again. Any other write to prop goes to IsChecked.
        /// </summary>
        public static Changeable<bool> AsProperty(this ICheckBox self, out IDisposable syncDisposable)
        {
            var prop = new Changeable<bool>(self.IsChecked);
            bool isUpdating = false;
            syncDisposable = new[] {
                prop.SubscribeNext(checkd => { if(isUpdating) { isUpdating = false; return; } self.IsChecked= checkd;
                    }, "AsProperty"),
                self.Subscribe(checkd => {isUpdating = true; prop.Set(checkd); })
            }.Collect();
			return prop;
        }
    }

}
