using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Reflexion;
using static NorleRo.Attributes.Attributes;

namespace NorleRo.Types;

/// <summary>
/// Maps a TSource to a TTarget.
/// </summary>
public delegate TTarget Map<TSource, TTarget>(TSource source);
