namespace NorleRo.Parsers;

/// <summary>
/// Two-way conversion: Decode maps a TSource to a TTarget and Encode maps it back. ToTarget and
/// FromTarget are the same two conversions as delegates; an implementer gives one of the pairs.
/// </summary>
public interface IConvertable<TSource, TTarget>
{
    TTarget Decode(TSource source) => ToTarget(source);
    TSource Encode(TTarget target) => FromTarget(target);

    NorleRo.Types.Cast<TSource, TTarget> ToTarget => Decode;
    NorleRo.Types.Cast<TTarget, TSource> FromTarget => Encode;
}
