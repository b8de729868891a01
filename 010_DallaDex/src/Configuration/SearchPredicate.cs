/*
 * A predicate comparing a listed item against a search item of the same type.
 */
using NorleRo.Classes;
using LanmeDex;
using IxdaVel.Types;
using LanmeDex.Data;

namespace DallaDex.Configuration
{
    public delegate bool SearchPredicate<TType>(TType listed, TType search);
}
