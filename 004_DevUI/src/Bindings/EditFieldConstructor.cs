/*
 * Builds an edit field for a parameter. An enum parameter gets a combo box of its names, and any
 * other parameter gets a text box. Both paths return a ParameterEditField whose Input carries the
 * formatted text and whose Control stream carries input actions. Every subscription that links the
 * control and the field is collected and disposed with the field, so disposing the field unhooks
 * it from the control.
 */
using DevUI.Formating;
using DevUI.WinForms;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Formatters;
using NorleRo.Reactive;
using LanmeDex.Types;
using LanmeDex.Parameters.Parsers;

namespace DevUI.Bindings
{
    public partial class EditFieldConstructor
    {
        /// <summary>
        /// When true, an empty entry is inserted as the first combo box item so the user can pick
        /// "no value".
        /// </summary>
        public bool CheckboxAddNullField { get; init; } = true;
         
        public IEditField GetEditField(Parameter parameter, IFieldEditControl control)
        {
            if (parameter.IsEnum(out var enumVal))
            {
                return AsCombobox(control, enumVal);
            }
            return AsTextBox(control);
        }

        private IEditField AsTextBox(IFieldEditControl fieldControl)
        {
            var textBox = fieldControl.ShowTextbox();

            var input = new Changeable<FormatedString>(textBox.Caption);

            // The text box's confirm and abort keys are the edit field's control stream.
            var editField = new ParameterEditField
            {
                Input = input,
                Control = textBox.ControlInput
            };

            // Typed text is written to the input without notifying it back, and a value set on the
            // input is shown in the text box, the way the combo box's property follows its box.
            Disposables.Collect(
                    textBox.Input.Subscribe(text => input.Set_NoEvent(text), "AsTextBox"),
                    input.Subscribe(value => textBox.Caption = value, "AsTextBox"))
                .DisposeWith(editField);

            return editField;
        }

        private IEditField AsCombobox(IFieldEditControl fieldControl, EnumList enumVal)
        {
            var combo = fieldControl.ShowCombobox();

            List<string> items = enumVal.SelectNames().ToList();
            if (CheckboxAddNullField)
                items.Insert(0, "");

            // Each enum name is paired with itself as its shown text, and Bind hands back the
            // property that carries the chosen entry.
            var binding = combo.Bind(out var input, items
                .Select(i => ((FormatedString)i, i))
                .ToArray());

            Subject<InputAction> control = new();

            var editField = new ParameterEditField
            {
                Input = input,
                Control = control
            };

            // Each selection becomes a control action: the empty entry sends Clear and any other
            // entry sends Confirm, so the combo box needs no confirm key.
            Disposables.Collect(
                    input.Subscribe(value =>
                    {
                        if (value == "")
                        {
                            control.OnNext(InputAction.Clear);
                        }
                        else
                            control.OnNext(InputAction.Confirm);
                    },"AsCombobox")
                    , fieldControl.Disposing.Subscribe(() => { }))
                .DisposeWith(editField);

            return editField;
        }
    }
}
