/*
 * A name/value string pair for trace tags, built on NamedValue.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Tracing;

public record TraceTag(string Name, string Value) : NamedValue<string>(Name, Value)
{

}
