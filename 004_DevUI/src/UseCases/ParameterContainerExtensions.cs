/*
 * Extension methods create a WinForms edit control, place it in a single-parameter container
 * through AddEditControl, and return it wrapped as its DevUI interface.
 */
using DevUI.GUI_ControlTypes;
using DevUI.Panels;
using DevUI.UserControls;
using DevUI.WinForms;
using System.Windows.Forms;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace DevUI.UseCases { 
    public static class ParameterContainerExtensions {
        /// <summary>
        /// default create textbox, add to layout and return the interface version of it
        /// </summary>
        /// <returns>textbox interface</returns>
        public static ITextBox AddTextbox(this SingleParameterContainerView self) {
            var textbox = new TextBox();
            self.AddEditControl(textbox);
            
            return textbox.AsInterface();
        }

        public static IBusComboBox AddCombobox(this SingleParameterContainerView self) {
            // DropDownList lets the user pick only listed items, not type free text.
            var combobox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            self.AddEditControl(combobox);

            return combobox.AsInterface();
        }


    }
}
