namespace DallaDex.Data
{
    /// <summary>
    /// Takes the pieces of a download one after the other.
    /// </summary>
    public interface ICollector<TType>
    {
        void Collect(TType next);
    }
}
