namespace NorleRo.Parsers.RazorPages;

public class RazorPageAnalzyer
{
    private static bool IF(RazorSource.Conditional conditional, out string expr)
    {
        var line = conditional.Source[0];

        // Check if the line starts with "@if"
        if (line.StartsWith("@if", StringComparison.OrdinalIgnoreCase))
        {
            // Extract the condition inside the parentheses
            expr = InParentheses(line);
            return true;
        }

        expr = "";
        return false;
    }
    /// <summary>
    /// A plain "else" with no parentheses still returns true, with an empty expression.
    /// </summary>
    private static bool ELSE(RazorSource.Conditional conditional, out string expr)
    {
        var line = conditional.Source[0];

        // Check if the line starts with "else"
        if (line.StartsWith("else", StringComparison.OrdinalIgnoreCase))
        {
            // Extract the condition inside the parentheses
            expr = InParentheses(line);
            return true;
        }

        expr = "";
        return false;
    }


    /// <summary>
    /// The text between the first "(" and the last ")", so inner parentheses stay.
    /// </summary>
    private static string InParentheses(string line)
    {
        var open = line.IndexOf('(');
        var close = line.LastIndexOf(')');
        return open >= 0 && close > open ? line.Substring(open + 1, close - open - 1) : "";
    }

    public static List<string> AnaylzeConditionals(RazorSource source)
    {
        var result = new List<string>();

        foreach (var item in source.Tokens)
        {
            if (item is RazorSource.Conditional cond)
            {
                if (IF(cond, out var e) || ELSE(cond, out e))
                {
                    result.Add(e);
                }
            }

            // Recurses into every child token, conditional or not. The output is depth-first, with
            // the parent's expression before its children's.
            result.AddRange(AnaylzeConditionals(item));
        }
        return result;
    }
}
