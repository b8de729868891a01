/*
 * Shows a WinForms text box, or a combo box limited to its list, inside a field edit control and
 * returns it wrapped in a behaviour interface.
 */
using WF = System.Windows.Forms;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace DevUI.Bindings
{
    public static class IFieldEditControlExtensions
    {
        public static ITextBox ShowTextbox(this IFieldEditControl self)
        {
            var iTB = ControlBehaviourFactory.AsInterface(self.ShowControl(() => new WF.TextBox()));

            UniqueDisposable cleanup = new();

            // On the first non-empty text, the text is selected once and the subscription then
            // disposes itself, so later typing is not reselected.
            cleanup.Value = iTB.Input.Subscribe(text =>
            {
                if (text != "")
                {
                    iTB.SelectText();
                    cleanup.Dispose();
                }
            },nameof(ShowTextbox));

            return iTB;
        }

        public static IBusComboBox ShowCombobox(this IFieldEditControl self)
        {
            var control = self.ShowControl(() =>
            {
                return new WF.ComboBox
                {
                    DropDownStyle = ComboBoxStyle.DropDownList,
                };
            });
            return ControlBehaviourFactory.AsInterface(control);
        }

    }
}
