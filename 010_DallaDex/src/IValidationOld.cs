/*
 * Validation results: whether input is Valid, its Info and, optionally, a typed Value.
 */
namespace DallaDex
{
    public interface IValidationOld
    {
        bool Valid { get; }
        InfoString Info { get; }
    }

    public interface IValidationOld<TType> : IValidationOld
    {
        TType Value { get; }
    }
}
