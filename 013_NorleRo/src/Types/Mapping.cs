/*
 * Delegate mapping a source value to a target value, the same shape as Cast in this namespace
 * under another name.
 */
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Reflexion;

namespace NorleRo.Types;

public delegate TTarget Map<TSource, TTarget>(TSource source);
