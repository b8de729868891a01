/*
 * Turns static DataMap properties tagged with device attributes into DataMap.Qualified rules, then
 * picks one rule per data type for a given piece of hardware. The constructor runs GetDefined once
 * over a container type. GetDataType then filters Rules by data type, tests the non-default rules
 * against the device, and falls back to the default rules only when none of those match. A
 * DRANOVEXDevice is qualified through its SoftwareIdentifier; other hardware is qualified only by
 * device type. Failures are returned as DataMapException values inside the Failable rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanmeDex.DataSerializers;
using LanmeDex.Serialization;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reflexion;
using NorleRo.Linq;
using NorleRo.Types;
using LanmeDex.Qualifiers;
using IxdaVel.Types;
using NorleRo.MetaProgramming.Documentations;

namespace LanmeDex.DeviceConfiguration
{
    public class DataMap : DocumentationNote.Printer, DocumentationNote.Marker
    {
        public IxdaVel.Types.VASDataType DataType { get; init; }
        public Type Implementation { get; init; }
        public DataBatcher DataBatcher { get; init; }

        public static DocumentPrinter Print => new DocumentPrinter((builder) =>
        {
        });

        [System.Diagnostics.DebuggerDisplay("{_debug}")]
        public class Qualified : DataMap, IDeviceQualifier
        {
            public DeviceQualifier[] Qualifier { get; init; } = Array.Empty<DeviceQualifier>();

            /// <summary>
            /// A rule is default when it has no qualifiers or only AllowAll. Default rules are
            /// consulted only after every qualified rule fails.
            /// </summary>
            public bool IsDefault => Qualifier.Length == 0 || Qualifier.Length == 1 && Qualifier[0].Equals(DeviceQualifier.AllowAll);


            private string _debug => $"{DataType} {Implementation.Name} : {Qualifier.Length} device Rules";

            /// <summary>
            /// Qualifiers are ORed, so a rule with an empty array never passes here.
            /// </summary>
            public bool IsQualified(SoftwareIdentifier software) => Qualifier.Any(i => i.IsQualified(software));
        }
    }

    public static class DataMapExtensions
    {
        public static bool IsQualified(this DataMap.Qualified self, NorleRo.Types.DRANOVEXDeviceType type) => self.Qualifier.IsQualified(type);
        /// <summary>
        /// Only DeviceType qualifiers, and any nested inside a Composite, can match a bare device
        /// type. Any other qualifier is ignored. A Composite counts as matched if any nested
        /// qualifier matches, whatever kind of composite it is.
        /// </summary>
        public static bool IsQualified(this IEnumerable<DeviceQualifier> self, NorleRo.Types.DRANOVEXDeviceType type)
        {
            foreach (var item in self)
            {
                if (item is DeviceQualifier.DeviceType dt)
                {
                    if (dt.AllowedTypes.Contains(type))
                    {
                        return true;
                    }
                }

                if (item is DeviceQualifier.Composite cpt)
                {
                    if (cpt.Qualifiers.IsQualified(type))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Given a <see cref="HardwareIdentifier"/> as base, can extract a map, based on Reflexion (non-qualified mapping).
    /// </summary>
    public sealed class DeviceDataMapper : ITypeDocumentation
    {
        /// <summary>
        /// Has the same signature as GetDataType, so that method can be passed wherever a mapping
        /// lookup is needed.
        /// </summary>
        public delegate Failable<DataMap.Qualified> Delegate(HardwareIdentifier device, VASDataType type);

        public DataMap.Qualified[] Rules { get; }

        public DeviceDataMapper(Type containerType)
        {
            Rules = GetDefined(containerType).ToArray();
        }

        /// <summary>
        /// Lists every qualifier of the given rules as text, for the ambiguity error message.
        /// </summary>
        private string[] ruleNames(IEnumerable<DataMap.Qualified> maps)
            => maps.Select(r => r.Qualifier)
                .Flatten()
                .Select(q => q.ToString())
                .ToArray();

        public Failable<DataMap.Qualified> GetDataType(HardwareIdentifier hardware, VASDataType type)
        {
            // Matching on DataType alone means the nested class that holds a rule has no effect on
            // selection.
            var maps = Rules.Where(r => r.DataType == type).ToArray();

            /// zero maps returned means we don't know how to serialize this data
            if (maps.Length == 0)
            {
                return new DataMapException($"No Serialization rules defined for {type} data.");
            }

            /// only one map allows us no options
            if (maps.Length == 1)
            {
                // A lone rule is returned without testing its qualifiers against the hardware.
                return maps[0];
            }

            /// predicate defines how the mapping is chosen
            Predicate<DataMap.Qualified> predicate = (hardware is DRANOVEXDevice identified) ?
                          (rule => rule.IsQualified(identified.SoftwareIdentifier))
                        : (rule => rule.IsQualified(hardware.DeviceType));

            // The split is keyed on !IsDefault. Its returned part is filtered by the device
            // predicate, while the out part second is kept unfiltered as the fallback. For
            // example, CSQ_Lite is tested against the device, and CSQ waits in second if it counts
            // as default.
            var qualifiedAny = maps.SplitOnPredicate(t => !t.IsDefault, out var second).WherePredicate(predicate).ToArray();

            /// multiple mappings usually means the first qualifier matched more than one
            if (qualifiedAny.Length > 1)
            {
                return new DataMapException($"Multiple {type} mappings found for {hardware}. \n Approximates: {string.Join(",", ruleNames(qualifiedAny))}");
            }

            /// return unique matching qualifier
            if (qualifiedAny.Length == 1)
            {
                return qualifiedAny[0];
            }

            /// drop down to second
            qualifiedAny = second.ToArray();

            /// multiple mappings will not work unless there is a resolve order
            if (qualifiedAny.Length > 1)
            {
                return new DataMapException($"Multiple default {type} mappings found.");
            }

            /// return unique                 
            if (qualifiedAny.Length == 1)
            {
                return qualifiedAny[0];
            }

            // Both groups were empty. For example, two firmware-qualified Proximity rules that
            // both fail leave no default rule to fall back on.
            return new DataMapException($"No Serialization defined for {type} data for {hardware}.");
        }

        /// <summary>
        /// Given a type, navigates all properties subsequenced by the registered attributes
        /// to find a fitting Data Mapping for the specific instance.
        /// </summary>
        /// <param name="containerType"></param>
        /// <returns></returns>
        List<DataMap.Qualified> GetDefined(Type containerType)
        {
            var values = new List<(System.Reflection.PropertyInfo info, DataMap value)>();

            // Collects only static properties whose value could be read as a DataMap.
            // GetNestedTypes returns just the public, directly nested types, so deeper nesting is
            // not scanned.
            Action<Type> map = type =>
            {
                /// static properties
                foreach (var item in type.GetStaticProperties<DataMap>())
                {
                    if (item.TryGetStaticPropertyValue<DataMap>(out var val))
                    {
                        values.Add((item, val));
                    }
                }
            };


            /// main container properties
            map(containerType);

            /// nested type properties
            containerType.GetNestedTypes().ForEach(map);

            ///construct rule mapping 
            List<DataMap.Qualified> rules = new List<DataMap.Qualified>();
            foreach (var (info, partial) in values)
            {
                // All DeviceQualifier attributes on the property are merged into one qualifier.
                var qualifier = info.GetCustomAttributes<DeviceQualifierAttribute>().ConvertToQualifier();
                rules.Add(new DataMap.Qualified
                {
                    DataType = partial.DataType,
                    Implementation = partial.Implementation,
                    DataBatcher = partial.DataBatcher,
                    Qualifier = qualifier is DeviceQualifier.Composite.OR orQualifier ? orQualifier.Qualifiers
                                            : [qualifier]
                });
            }

            return rules;
        }

        /// <summary>
        /// Builds a new mapper for the given type and lists each rule's data type and
        /// implementation, followed by its qualifiers, one per indented line.
        /// </summary>
        public static string PrintTypeDocumentation(Type input)
        {
            var fetcher = new DeviceDataMapper(input);
            string doc = $"Parsed Data Rules for {input.Name} container\n\n";
            foreach (var item in fetcher.Rules)
            {
                doc += $"{item.DataType} -> {item.Implementation.FullName}\n";
                foreach (var qual in item.Qualifier)
                {
                    doc += $"\t- {qual}\n";
                }
                doc += "\n";
            }

            return doc;
        }
    }


    /// <summary>
    /// Returned by GetDataType through its Failable result rather than thrown.
    /// </summary>
    public class DataMapException : SerializationException
    {
        public DataMapException(string message) : base(message)
        {
        }

        public DataMapException(string message, Exception Inner) : base(message, Inner)
        {
        }
    }
}
