/*
 * True when the string starts or ends with at least one option; with no options the result is
 * false.
 */
namespace NorleRo.Types;

public static class StringQueryExtensions
{

    public static bool StartsWithAny(this String self, params string[] options)
        => options.Any(self.StartsWith);
    public static bool EndsWithAny(this String self, params string[] options)
        => options.Any(self.EndsWith);
}
