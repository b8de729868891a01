using DevUI.Controls;
using DevUI.Formating;
using System.Windows.Forms;
using NorleRo.Classes;

namespace DevUI.WinForms
{
    public partial class ToolStripBehaviourBase
    {
        /// <summary>
        /// A strip item is no control of its own, so writes are invoked on the container that holds
        /// the strip. EditorCaption keeps the designer text as it was at construction.
        /// </summary>
        public ToolStripBehaviourBase(ToolStripItem control, Control container)
        {
            this.control = control;
            _invoke = container.InvokeOrCallOrWhatever;
            EditorCaption = control.Text;
            control.Click += (ss, ee) => OnClickHandler?.Invoke();

            _isVisible = new Property<bool>(
                        getter: () => control.Visible,
                        setter: val => Invoke(() => control.Visible = val));

            _isEnabled = new Property<bool>(
                        getter: () => control.Enabled,
                        setter: val => Invoke(() => control.Enabled = val));

            _caption = new Property<FormatedString>(
                        getter: () => control.Text,
                        setter: val => Invoke(() => format(val, control)));
        }
    }
}
