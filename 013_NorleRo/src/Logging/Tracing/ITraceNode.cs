/*
 * Trace tree node: named, timestamped, optional duration, child nodes, and printable at an
 * indentation level.
 */
using NorleRo.Attributes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.SourceGenerators;

namespace NorleRo.Logging.Tracing;

public interface ITraceNode : IHasName, IHasTimestamp, IIndentationPrinter
{
    IOptional<TimeSpan> Duration { get; }

    IEnumerable<ITraceNode> ChildNodes { get; }
}
