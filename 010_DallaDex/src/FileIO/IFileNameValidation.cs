using NorleRo.Classes;

namespace DallaDex.FileIO;

/// <summary>
/// Checks a file name before it is saved.
/// </summary>
public interface IFileNameValidation
{
    ValidationFailable<string> Validate(string word);
    bool IsOverride(string fileName);
}
