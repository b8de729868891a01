/*
 * Turns a validation around into a Failed test that returns true on failure and passes the message
 * out through error.
 */
using NorleRo.Generics;

namespace NorleRo.Classes
{
    public static class ValidationResultExtension
    {

        /// <summary>
        /// Runs the validation delegate on input and checks the result it returns.
        /// </summary>
        public static bool Failed<TInput>(this Validation<TInput> self, TInput input, out string error) => Failed(self(input), out error);

        public static bool Failed(this ValidationResult self, out string error)
        {
            error = self.Message;
            return !self;
        }
    }
}
