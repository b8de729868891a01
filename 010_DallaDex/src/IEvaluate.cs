namespace DallaDex
{
    /// <summary>
    /// Checks an input and tells why it is not valid.
    /// </summary>
    public interface IEvaluate<TType>
    {
        ValidationOld Validate(TType input);
    }
}
