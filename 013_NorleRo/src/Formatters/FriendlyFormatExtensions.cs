/*
 * Text helpers for booleans, name lists and type names.
 */
using NorleRo.Interfaces;
using NorleRo.Types;

namespace NorleRo.Formatters;

public static class FriendlyFormatExtensions
{
    public static string ToString(this bool self,string truevalue, string falseValue)
    {
        if( !self )
            return falseValue;

        return truevalue;
    }

    /// <summary>
    /// The source is enumerated several times. ["a","b","c"] gives "a, b and c", one item gives
    /// just that item, and none gives an empty string.
    /// </summary>
    public static string FriendlyEnum(this IEnumerable<string> self, string concatType = "and")
    {
        return self.Count() switch
        {
            0 => "",
            1 => self.First(),
            _ => $"{string.Join(", ", self.SkipLast(1))} {concatType} {self.Last()}",
        };
    }

    public static IEnumerable<string> SelectNames(this IEnumerable<IHasName> self) => self.Select(i => i.Name);

    /// <summary>
    /// Recurses into generic arguments, so List&lt;Dictionary&lt;string,int&gt;&gt; reads
    /// List&lt;Dictionary&lt;String,Int32&gt;&gt; instead of the backtick-arity names.
    /// </summary>
    public static string FriendlyName(this Type self)
    {
        if(self.IsGenericType)
        {
            var genericsArgs = self.GenericTypeArguments;

            return self.Name.TrimEnd($"`{genericsArgs.Length}") + "<" + string.Join(",", genericsArgs.Select(g => g.FriendlyName())) + ">";
        }

        return self.Name;
    }
}
