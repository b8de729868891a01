/*
 * Helpers over validation results: the share of successes, pairing a value with its outcome, and
 * reading the error message from validators and IValidation results.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes;

public static class ValidationExtension
{
    /// <summary>
    /// Truncates toward zero, so 2 successes out of 3 give (int)66.67 = 66. An empty sequence gives
    /// 0 instead of dividing by zero.
    /// </summary>
    public static int CalculateSuccessPercentage(this IEnumerable<Validation> self)
    {

        if (self.Empty()) return 0;

        var totalCount = self.Count();

        var successCount = self.SelectSuccesses().Count();

        return 	(int)((((double)successCount) / totalCount) * 100);
    }

	public static bool Success<TInput>(this Validation<TInput> self, out TInput item) where TInput : class
	{
		item = self.Value;
		return self.Success;
	}

	/// <summary>
	/// Runs the validator on the input and reports failure along with the result's message.
	/// </summary>
	public static bool Failed<TInput>(this Validator<TInput> self, TInput input, out string error)
	{
		return Failed(self.Invoke(input), out error);
	}
    public static bool Failed(this IValidation self, out string error) 
    {
        error = self.Message;
        return !self.Success;
    }
}
