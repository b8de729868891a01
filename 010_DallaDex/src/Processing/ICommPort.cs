using NorleRo.Interfaces;

namespace DallaDex.Processing
{
    /// <summary>
    /// A driver comm port as a user picks it: its ID, name, comment and whether it is open.
    /// </summary>
    public interface ICommPort : IEntry
    {
        bool IsOpen { get; }
        string Comment { get; set; }
    }
}
