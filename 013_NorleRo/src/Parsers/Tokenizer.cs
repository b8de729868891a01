/*
 * Splits text on spaces, then on any given extra characters, dropping empty pieces; "a,b  c" with
 * "," gives a, b and c.
 */
using NorleRo.Linq;

namespace NorleRo.Parsers;

public class Tokenizer
{
    public static List<string> Tokenize(string input, string splitChar = "")
    {
        return Tokenize(input, splitChar.ToArray());
    }

    public static List<string> Tokenize(string input, char[] splitChar)
    {
        return input.Split(" ")
            .Select(v => v.Split(splitChar)).Flatten().Where(v => v.Length > 0).ToList();
    }
}
