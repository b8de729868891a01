/*
 * Wraps a WinForms control as an IControl. Caption, visibility and enabled state are Property
 * objects that read the underlying control directly but write through Invoke. The constructor
 * records the control's designer text and its initial font and fore colour, so captions without
 * their own formatting fall back to that look. The control's native Click event is forwarded to
 * the replaceable OnClickHandler, which starts as a no-op.
 */
using DevUI.Extensions;
using DevUI.Formating;
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Generics;

namespace DevUI.WinForms
{
    public class ControlBehaviourBase : ControlBase, IControl
    {

        public FormatedString Caption
        {

            get => _caption.Value;
            set => _caption.Value = value;
        }

        public bool IsVisible
        {
            get => _isVisible.Value;
            set => _isVisible.Value = value;
        }

        public bool IsEnabled
        {
            get => _isEnabled.Value;
            set => _isEnabled.Value = value;
        }

        public string EditorCaption { get; }

        public bool AllowChanges { get; set; } = true;

        public System.Action OnClickHandler { get; set; } = () => { };

        private Property<FormatedString> _caption;
        private Property<bool> _isVisible;
        private Property<bool> _isEnabled;
        private FontFormat defaultFormating;
        public ControlBehaviourBase(System.Windows.Forms.Control control) : base(control)
        {
            // Captured once at construction, so later caption changes do not alter it.
            EditorCaption = control.Text;
            // The lambda calls OnClickHandler at click time, so assigning a new handler later
            // takes effect without resubscribing.
            control.Click += (ss, ee) =>
            {
                OnClickHandler();
            };
            // The look is taken from the control as it is at construction, so format can restore
            // the original font and colour after a formatted caption has changed them.
            defaultFormating = new FontFormat() { Font = IOptional.Set<Font?>(control.Font), FontColor = IOptional.Set(control.ForeColor) };

            // Reads go straight to the control, and only writes are marshalled through Invoke.
            _isVisible = new Property<bool>(
                        getter: () => Underlying.Visible,
                        setter: val => Invoke(() => Underlying.Visible = val));

            _isEnabled = new Property<bool>(
                        getter: () => Underlying.Enabled,
                        setter: val => Invoke(() => Underlying.Enabled = val));

            _caption = new Property<FormatedString>(
                        getter: () => Underlying.Text,
                        setter: val => Invoke(() => format(val, Underlying)));
        }

        private void format(FormatedString value, Control control)
        {
            // Example: setting an unformatted caption after a bold red one resets the font and
            // colour to the constructor snapshot before the text is set.
            var formating = value.IsFormated ? value.Formating : defaultFormating;
            if (formating.Font.HasValue) control.Font = formating.Font.Value;
            if (formating.FontColor.HasValue) control.ForeColor = formating.FontColor.Value;
            // The text is assigned last, after the font and colour.
            control.Text = value;
        }

        public void SetTooltip(Getter<string> tooltip)
        {
            Invoke(() =>
            {
                // Each call creates another ToolTip on the same control, so repeated calls add
                // tooltips rather than replacing one.
                ToolTip tool = new ToolTip();
                tool.SetToolTip(Underlying, tooltip());
                // The flag toggles on every Popup, so the text is recomputed from the getter on
                // every other popup event, and the event that follows a recompute leaves the text
                // as it is.
                bool calculate = true;
                tool.Popup += (ss, ee) =>
                {
                    if (calculate)
                    {
                        calculate = false;
                        tool.SetToolTip(Underlying, tooltip());
                    }
                    else
                    {
                        calculate = true;
                    }
                };
            });
        }
    }
}
