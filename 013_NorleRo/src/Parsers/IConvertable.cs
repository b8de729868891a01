namespace NorleRo.Parsers;

/// <summary>
/// Two-way conversion: Decode maps a TSource to a TTarget and Encode maps it back.
/// </summary>
public interface IConvertable<TSource, TTarget>
{
    TTarget Decode(TSource source);
    TSource Encode(TTarget target);
}
