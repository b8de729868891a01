/*
 * Delegate converting a source value into a target type.
 */
namespace NorleRo.Types;

public delegate TTarget Cast<TSource, TTarget>(TSource source);
