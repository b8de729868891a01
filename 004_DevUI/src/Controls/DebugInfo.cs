/*
 * Holds an optional dependency as a read-only property.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DevUI.Dependencies;
using NorleRo.Generics;

namespace DevUI.Controls;

public sealed class DebugInfo
{
    public IOptional<IDependency> Dependency { get; }
}
