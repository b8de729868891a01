/*
 * Try-pattern delegate that returns whether an output was found for the key and hands it out.
 */
using System.Diagnostics.CodeAnalysis;

namespace NorleRo.Generics;

internal delegate bool TryGetDelegate<TKey, TOutput>(TKey input, out TOutput output);
