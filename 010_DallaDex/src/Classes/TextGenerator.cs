/*
 * Base contract for generators that turn an input into named text. Headers are on by default.
 */
namespace DallaDex.Classes;

public abstract class TextGenerator<TInput>
{
    public abstract string FileName { get;  }
    public bool GenerateHeader { get; set; } = true;

    public abstract string GenerateText(TInput input);
}
