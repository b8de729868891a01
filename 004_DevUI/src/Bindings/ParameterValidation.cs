/*
 * Holds the result of validating one parameter: either a passed result carrying the parsed value,
 * or a failed one carrying an error message.
 */
using NorleRo.Classes;
using NorleRo.Generics;
using LanmeDex.Types;

namespace DevUI.Bindings
{
    public class ParameterValidation : Validation, IOptional<ParameterValue>
    {
        public Parameter ValidatedParameter { get; }
        public bool HasValue => Value != null;
        public ParameterValue Value { get; }

        public ParameterValidation(Parameter<ParameterValue> validatedParameter) : base(true)
        {
            this.ValidatedParameter = validatedParameter;
            this.Value = validatedParameter.Value;
        }

        /// <summary>
        /// Value is never assigned on this failure path.
        /// </summary>
        public ParameterValidation(Parameter parameter, string ErrorMessage) : base(ErrorMessage)
        {
            ValidatedParameter = parameter;
        }
    }
}
