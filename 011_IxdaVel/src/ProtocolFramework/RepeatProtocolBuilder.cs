/*
 * Holds steps to repeat; Until turns them into a RepeatActionComposite that loops over them until
 * the predicate holds or a step fails.
 */
using System.Collections.Generic;

using IxdaVel.Driver;

using NorleRo;
using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public sealed class RepeatProtocolBuilder
{
    internal IEnumerable<IProtocolAction> Steps { get; set; }
}

public static class RepeatProtocolExtensions
{
    public static IProtocolAction Until(this RepeatProtocolBuilder self, Predicate BreakCondition)
    {
        var instance = new RepeatActionComposite(BreakCondition);
        instance.AddRange(self.Steps);
        return instance;
    }
}
