/*
 * Sorts C declaration keywords into flags: extern, const, volatile, static and inline are matched
 * case-insensitively, and every other word goes to Attributes in its original case and order.
 */
using System.Collections.Generic;

namespace NorleRo.Parsers.C;

public class KeywordArray
{
    public bool Extern, Const, Volatile, Static, Inline;

    public string[] Attributes = [];

    public static KeywordArray Create(IEnumerable<string> keywords)
    {
        KeywordArray instance = new KeywordArray();

        List<string> attributes = new List<string>();

        // Repeated keywords just set the same flag again; an empty sequence leaves all flags false
        // and Attributes empty.
        foreach (var keyValue in keywords)
            switch (keyValue.ToLowerInvariant())
            {
                case "extern":
                    instance.Extern = true;
                    break;
                case "const":
                    instance.Const = true;
                    break;
                case "volatile":
                    instance.Volatile = true;
                    break;
                case "static":
                    instance.Static = true;
                    break;
                case "inline":
                    instance.Inline = true;
                    break;
                default:
                    attributes.Add(keyValue);
                    break;
            }

        instance.Attributes = attributes.ToArray();
        return instance;
    }
}
