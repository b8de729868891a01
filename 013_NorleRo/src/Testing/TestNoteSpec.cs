/*
 * Selects which derived classes apply: all subclasses, all inheriting classes, or direct
 * subclasses only.
 */
using NorleRo.Attributes;
using NorleRo.Generics;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Reflexion;
using NorleRo.Types;
using System.Collections.Concurrent;
using NorleRo.Threading;

namespace NorleRo.Testing;

public enum TestNoteSpec
{
    AllSubClasses,
    AllInheritingClasses,
    DirectSubclass
}
