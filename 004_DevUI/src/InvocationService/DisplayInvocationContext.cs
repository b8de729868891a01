/*
 * Delegate that maps a component to an optional invocation context, which may be empty.
 */
using DevUI.ComponentMarkers;
using NorleRo.Generics;

namespace DevUI.InvocationService
{
    public delegate Optional<IInvocationContext> DisplayInvocationContext(IComponent component);
}
