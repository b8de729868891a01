/*
 * Pairs a task-starting delegate with a name, satisfying IHasName.
 */
using NorleRo.Interfaces;

namespace NorleRo.Threading;

public record NamedTask (RunTaskDelegate Run, string Name) : IHasName;
