/*
 * Builds an edit field for each parameter container that arrives on an observable, fills it with a
 * queued write value or a gray initial value, and validates each confirmed input. Valid inputs
 * that CanAdd accepts are added to or updated in a write list; ones it rejects remove any queued
 * entry. Every edit of the list is followed by writeListChanged, which raises Changed, and every
 * validation result, failed or not, is published on Validations.
 */
using DevUI.Bindings;
using DevUI.Formating;
using DevUI.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using LanmeDex.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Threading;


namespace DevUI.UseCases
{
    public class ParameterFieldsControl : Scope, ICanChange<ParameterList>
    {
        public ISignal Changed => writelist.Changed;
        public ParameterList Value => writelist.Value;
        /// <summary>
        /// Default accepts every value.
        /// </summary>
        public Predicate<Parameter<ParameterValue>> CanAdd { get; init; } = p => true;
        /// <summary>
        /// Default reports no initial value for any parameter.
        /// </summary>
        public PredicateGetter<Parameter, Parameter<ParameterValue>> HasInitValue { get; init; }
            = p => (false, null);
        /// <summary>
        /// The same ParameterList instance is edited in place for the whole lifetime of the
        /// control.
        /// </summary>
        private Changeable<ParameterList> writelist = new Changeable<ParameterList>(new ParameterList(false));
        private Subject<ParameterValidation> validations = new Subject<ParameterValidation>();
        public IObservable<ParameterValidation> Validations => validations;
        private ParameterSerializer valueSerializer = new ParameterSerializer();
        private ParameterFieldValidationControl validationControl = new();

        public ParameterFieldsControl(IObservable<SingleParameterContainerView> openEditFields, out IObservable<ParameterValidation> Validations) : this(openEditFields)
        {
            // Hands out the same stream as the Validations property.
            Validations = this.Validations;
        }
        public ParameterFieldsControl(IObservable<SingleParameterContainerView> openEditFields)
        {
            var constructor = new EditFieldConstructor();

            // One EditFieldConstructor serves every field; each field gets its initial value
            // before being paired with its parameter.
            openEditFields.Select(field =>
            {
                var parameter = field.Parameter;
                var fieldControl = constructor.GetEditField(field.Parameter, field);
                setInitValue(parameter, fieldControl);
                return parameter.AddValue(fieldControl);
            }).Subscribe(parameterEdit =>
            {
                // Runs after the initial value was set, so a value already queued for this
                // parameter replaces it.
                trackEditField(parameterEdit);
                // A confirmed input (Enter in a text box, a chosen entry in a combo box) is
                // validated, and a valid one is queued for writing.
                parameterEdit.Value.Control.SubscribeConfirmation(() => handleParameterInput(parameterEdit, parameterEdit.Value.Input.Value))
                    .DisposeWith(parameterEdit.Value);
            });
        }
        private bool setWriteValue(Parameter param, IEditField field)
        {
            // A queued value wins, so reopening a field shows what will be written rather than the
            // initial value.
            if (writelist.Value.TryGetID(param, out var addedParam))
            {
                field.Input.Value = addedParam.Value.Text;
                return true;
            }
            return false;
        }
        private bool setInitValue(Parameter param, IEditField field)
        {
            if (HasInitValue(param).TryGet(out var initParam))
            {
                // Gray formatting sets the initial value apart from text the user typed.
                field.Input.Value = initParam.Value.Text.Formatted(Color.Gray);
                return true;
            }
            field.Input.Value = "";
            return false;
        }

        /// <summary>
        /// Order of precedence: queued write value, then initial value, else an empty field.
        /// </summary>
        private void trackEditField(Parameter<IEditField> parameterEdit)
        {
            if (setWriteValue(parameterEdit, parameterEdit.Value))
            {
                return;
            }
            if (setInitValue(parameterEdit, parameterEdit.Value))
            {
                return;
            }
            parameterEdit.Value.Input.Value = "";
        }
        /// <summary>
        /// Drops the queued value, waits 10 ms, shows the initial value again and signals the list
        /// change.
        /// </summary>
        private async void forceParameterEditToUpdate(Parameter<IEditField> parameterEdit)
        {
            writelist.Value.Remove(parameterEdit);
            await Timers.WaitAsync(10);
            setInitValue(parameterEdit, parameterEdit.Value);
            writeListChanged();
        }
        private void handleParameterInput(Parameter<IEditField> parameterEdit, FormatedString input)
        {
            var results = validationControl.Validate(parameterEdit, input);
            if (results.Success)
            {
                // The parsed result takes the place of the edit field as the parameter's value.
                var param = parameterEdit.AddValue<ParameterValue>(results.Value);
                if (CanAdd(param))
                {
                    // AddOrUpdate keeps one entry per parameter, so re-entering a value replaces
                    // the earlier one.
                    writelist.Value.AddOrUpdate(param);
                    writeListChanged();
                }
                else
                {
                    // A value CanAdd turns down (e.g. the preset's own) is not written, so one
                    // queued earlier for this parameter is dropped.
                    writelist.Value.Remove(param);
                    writeListChanged();
                }
            }
            // Failed results are published too, so listeners can show errors; only successes touch
            // the write list.
            validations.OnNext(results);
        }

        private void writeListChanged()
        {
            // Passes the edited list back through Set so Changed subscribers learn of the in-place
            // change.
            writelist.Set(writelist.Value);
        }

    }
}
