/*
 * Builds the parameter tables from the generated subsystem and parameter data. Parameters are
 * grouped by subsystem into Group nodes, and inside each subsystem into one Group per subcategory,
 * followed by the parameters that have none. Generate flattens that tree back into a sequence, and
 * GenerateLookup turns it into a dictionary keyed by ID with extra entries for user-available
 * parameters. UnusedParameterTable walks the same tree per subsystem to report the next number
 * after the highest used one and the gaps between used numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanmeDex.Types;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace LanmeDex.Models.PriroroModels;

public sealed partial class PriroroParameter : DeviceParameter, PriroroParameter.Node, IHasName
{
    public string Name => DTO.name;
    public string Description => DTO.description;
    public record _Subsystem(string Name, byte Identifier, string ID);
    public _Subsystem subsystem { get; }
    
    public PriroroDtos.ParameterDto DTO { get; }

    /// <summary>
    /// The parameter's address is its subsystem's identifier and its own identifier, cut to a byte.
    /// </summary>
    public PriroroParameter(_Subsystem subsystem, PriroroDtos.ParameterDto dto)
        : base(subsystem.Identifier, (byte)dto.identifier)
    {
        this.subsystem = subsystem;
        DTO = dto;
    }

    public static Dictionary<int, PriroroParameter> GenerateLookup()
    {
        var protoLookup = Generate();

        // Each parameter is keyed by its own ID here; of two with the same ID, AsDictionary keeps
        // the first.
        var lookup = protoLookup.AsDictionary(s => s.ID, s => s);

        // User-available parameters get a second key built from the subsystem number with its top
        // bit set (for example, subsystem 0x05 becomes 0x85), so the same object is reachable
        // under both keys.
        foreach (PriroroParameter p in protoLookup.Where(p => p.DTO.isAvailableAsUserParameter))
            lookup.AddOrUpdate(IDGenerator((byte)(0x80 | p.Subsystem), p.Parameter), p);

        return lookup;
    }

    public static IEnumerable<PriroroParameter> Generate()
    {
        return CreateCategoryTree(PriroroDtos.Generated.subsystemDtos, PriroroDtos.Generated.parameterDtos).Flatten();
    }


    public static Group[] CreateCategoryTree(IEnumerable<PriroroDtos.SubsystemDto> subsystems, IEnumerable<PriroroDtos.ParameterDto> parameter)
    {
        // ToDictionary throws on two subsystems with the same id, and the indexer on the next line
        // throws if a parameter names a subsystem id that is not in this list.
        var lookup = subsystems.ToDictionary(s => s.id, s => new _Subsystem(s.name, (byte)s.identifier, s.id));
        // GroupBy compares _Subsystem records by value, so each distinct subsystem yields one
        // folder. The query stays lazy until ToArray below runs it.
        var folders = parameter.GroupBy(p => lookup[p.subsystemId])
            .Select(subsystem => new Group(subsystem.Key.Name)
            {
                ChildElements = Gen(subsystem, subsystem.Key).ToArray()
            });

        return folders.ToArray();

        static IEnumerable<Node> Gen(IEnumerable<PriroroDtos.ParameterDto> parameter, _Subsystem subsystem)
        {
            var withSubcategories = parameter.SplitOnPredicate(
                p => p.subcategory is not null,
                out var noSubcategories);
            
            var subcategoryContained = withSubcategories
                .GroupBy(p => p.subcategory);

            // Subcategory groups are yielded before any parameter without a subcategory, so in
            // each subsystem's ChildElements the folders come first.
            foreach (var proto in subcategoryContained)
            {
                Group g;
                yield return g = new Group(proto.Key)
                {
                    ChildElements = proto.Select(k => new PriroroParameter(subsystem, k))
                        .OrderBy(p => p.DTO.orderInSubcategory).ToArray()
                };
            }

            foreach (var noSubcategoryParameters in noSubcategories)
                yield return new PriroroParameter(subsystem, noSubcategoryParameters);
        }
    }


    public interface Node
    {
    }

    public record Group(string Name) : Node, IHasName
    {
        /// <summary>
        /// List of <see cref="Node"/>s that are in this Subsystem/Group. It can contain both subfolders
        /// as well as parameter values.
        /// </summary>
        /// <remarks>
        /// For priroro it's common that this list contain a sublist,
        /// with the next level being the remaining parameters of this folder
        /// </remarks>
        public Node[] ChildElements = Array.Empty<Node>();
    };
    
    
}

public static class UnusedParameterTable
{
    public record Subsystem(PriroroParameter._Subsystem Dto)
    {
        /// <summary>
        /// Copy constructor used by with-expressions. It copies the UnusedRanges array reference,
        /// so the copy and the original share the same array.
        /// </summary>
        [SetsRequiredMembers]
        protected Subsystem(Subsystem original)
        {
            Dto = original.Dto;
            NextFreeParameter = original.NextFreeParameter;
            UnusedRanges = original.UnusedRanges;
        }

        public required byte NextFreeParameter;
        public Range[] UnusedRanges = Array.Empty<Range>();
    };

    /// <summary>
    /// This one should only contain used stuff, as the rest will be gap ranges.
    /// </summary>
    public static IEnumerable<Subsystem> AnaylzeIDUsage(this IEnumerable<PriroroParameter.Group> groups)
    {
        return Flatten(groups)
            .GroupBy(p => p.subsystem)
            .Select(group => new Subsystem(group.Key)
            {
                NextFreeParameter = (byte)(group.Max(p => p.Parameter) + 1),
                UnusedRanges = UnusedRanges(group.Select(p => p.Parameter)).ToArray()
            });
    }

    private static IEnumerable<Range> UnusedRanges(IEnumerable<byte> parameter)
    {
        var sortedUniqueBytes = parameter
            .Distinct()
            .OrderBy(b => b)
            .ToArray();

        // A single used number, or none, leaves no gap between neighbours to report. Gaps below
        // the lowest or above the highest used number are never reported.
        if (sortedUniqueBytes.Length < 2)
            yield break;

        for (var i = 1; i < sortedUniqueBytes.Length; i++)
        {
            var prev = sortedUniqueBytes[i - 1];
            var curr = sortedUniqueBytes[i];

            // Adjacent numbers leave no gap. Otherwise the gap runs inclusively from prev+1 to
            // curr-1: for example, used {1, 2, 5, 9} yields (3, 4) and (6, 8).
            if (curr <= prev + 1)
                continue;
            
            var rangeStart = (byte)(prev + 1);
            var rangeEnd = (byte)(curr - 1); // inclusive

            yield return new Range(rangeStart, rangeEnd);
        }
    }

    public record Range(byte Start, byte End);


    /// <summary>
    /// Walks depth first, recursing into each Group in place so parameters come out in tree order.
    /// Nodes that are neither a Group nor a PriroroParameter are skipped.
    /// </summary>
    public static IEnumerable<PriroroParameter> Flatten(this IEnumerable<PriroroParameter.Node> nodes)
    {
        foreach (var node in nodes)
        {
            switch (node)
            {
                case PriroroParameter.Group group:
                {
                    foreach (var child in Flatten(group.ChildElements))
                        yield return child;
                    break;
                }
                case PriroroParameter parameter:
                    yield return parameter;
                    break;
            }
        }
    }
}
