using DallaDex.FileIO;
using NorleRo.Interfaces;

namespace DallaDex.Processing;

/// <summary>
/// Saves content under a name after the name passed Validation.
/// </summary>
public interface ISaveController<TContent>
{
    IFileNameValidation Validation { get; }
    IEntry Save(string name, TContent content);
}
