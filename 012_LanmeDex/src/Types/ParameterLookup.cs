/*
 * Exposes the parameter catalog produced by ParameterDTOMapper from the Priroro DTOs as a flat
 * array, a tree, a group table, an ID dictionary and two prebuilt selections. Every view reads the
 * same mapped result, so they stay consistent with one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Models.PriroroModels;
using LanmeDex.Parameters;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace LanmeDex.Types
{
    public static class ParameterLookup
    {
        /// <summary>
        /// Allows fetching a <see cref="Parameter"/> by ID, from <see cref="ParameterLookup"/>
        /// </summary>
        public static IReadOnlyDictionary<int,Parameter> ID => lookup.Value;

        [Obsolete("use ID")]
        public static IReadOnlyDictionary<int, Parameter> IDLookup => lookup.Value;

        /// <summary>
        /// The mapping call is the argument to the Lazy constructor, not a delegate, so it runs
        /// during this class's static initialization, and Value then returns that stored result.
        /// </summary>
        private static Lazy<ParameterDTOMapper.Result> parsedParameters = new(new ParameterDTOMapper().MapPriroroParameter(PriroroDtos.LoadCachedDTOs(), PriroroDtos.LoadParameterDtos()));

        public static Parameter[] All => parsedParameters.Value.ParsedParameters;

        public static ParameterNode Tree => parsedParameters.Value.TreeRoot;

        public static PriroroParameter.Group[] Table => parsedParameters.Value.Table;

        public static IEnumerable<Parameter> Subsystem(DeviceSubsystem subsystem)
            => All.Where(p => p.Subsystem == (byte)subsystem);

        /// <summary>
        /// using intialized parameters, check if id is contained within any ParameterDef
        /// </summary>
        public static Predicate<IHasID> IsParameter = (id) => ID.ContainsKey(id.ID);

        /// <summary>
        /// This dictionary is built from a delegate, so it is created on the first read of ID,
        /// including reads made through IsParameter.
        /// </summary>
        private static Lazy<Dictionary<int, Parameter>> lookup { get; } = new(() => DictionaryCreateExtensions.AsDictionary(All));

        /// <summary>
        /// various common selections of <see cref="ParameterLookup"/>
        /// </summary>
        public static class Selections
        {
            public static Selection All { get; } = ParameterLookup.All
                .AsSelection();
            public static Selection WriteOnly { get; } = ParameterLookup.All
                .Where((def) => def.Access.Write)
                .AsSelection();
        }
    }
}
