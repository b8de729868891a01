/*
 * Splits on a token, trimming each part and dropping parts that end up empty: " a , ,b" on ","
 * gives ["a","b"].
 */
namespace NorleRo.Formatters;

public static class StringExtensions
{
    public static string[] SplitTrimmed(this string self,string token)
    {
        return self.Split(token, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries );
    }
}
