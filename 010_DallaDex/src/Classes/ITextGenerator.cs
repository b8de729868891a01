/*
 * Turns an input of the chosen type into a text string.
 */
namespace DallaDex.Classes
{
    public interface ITextGenerator<TInput>
    {
        string GenerateText(TInput input);
    }
}
