/*
 * Validates an edit field's text by serializing it into the parameter's value. It emits one
 * validation result for each new input. TrackValidation links the field's input to a subject, ties
 * that subscription to the field's lifetime, and returns the field as the handle to dispose.
 */
using DevUI.Formating;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using LanmeDex.Serialization;
using LanmeDex.Types;

namespace DevUI.Bindings
{
    public partial class ParameterFieldValidationControl
    {
        ParameterSerializer valueSerializer = new();

        public IDisposable TrackValidation(Parameter<IEditField> parameter,
            out IObservable<ParameterValidation> validation)
        {
            // Notify pushes results into the subject that is handed out as validation.
            validation = new Subject<ParameterValidation>().GetOnNext(out var Notify);

            IEditField ef = parameter.Value;
            IDisposable sub = validationStream(parameter, ef.Input, Notify);

            sub.DisposeWith(ef);
            return ef;
        }

        /// <summary>
        /// Reads the input as the parameter's value; a text that does not serialize gives a failed result.
        /// </summary>
        public ParameterValidation Validate(Parameter parameter, FormatedString input)
        {
            var result = valueSerializer.Serialize(parameter, input);
            if (result.Failed)
                return new ParameterValidation(parameter, result.Exception?.Message ?? "");
            return new ParameterValidation(result.Value);
        }

        private IDisposable validationStream(Parameter<IEditField> parameter, IDynamicProperty<FormatedString> input,
            Action<ParameterValidation> notify)
            => input.Subscribe(text => notify(Validate(parameter, text)));
    }
}
