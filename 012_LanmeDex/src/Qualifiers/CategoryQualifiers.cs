/*
 * Device-type attributes that build their DeviceType qualifier from categories, or from a shared
 * table, instead of from a direct list of device types. Vertex and Category collect their types
 * through DeviceTypeQuery. DeviceAttribute reuses the qualifier described by the attributes on a
 * CommonQualifier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.EnumHelpers;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Types;
using static LanmeDex.Qualifiers.DeviceQualifier;

namespace LanmeDex.Qualifiers
{
    public class CategoryQualifiers
    {
        public class Vertex : DeviceTypeAttribute
        {
            /// <summary>
            /// The base constructor gets no types because the qualifier it sets is replaced below.
            /// For each category, the types that DeviceTypeQuery.FindAndMatches returns for the
            /// pair Vertex and that category are added. So Vertex(A, B) allows the union of the
            /// results for (Vertex, A) and (Vertex, B).
            /// </summary>
            public Vertex(params DRANOVEXDevCat[] combinations) : base([])
            {
                List<DRANOVEXDeviceType> list = [];
                foreach (var cat in combinations)
                {
                    list.AddRange(DeviceTypeQuery.FindAndMatches(new[] { DRANOVEXDevCat.Vertex, cat }));

                }
                qualifier = new DeviceType()
                {
                    Class = DRANOVEXDevCat.Vertex,
                    AllowedTypes = list.ToArray()
                };
            }

            public override DeviceQualifier GetQualifier()
            {
                return qualifier;
            }
        }
        public class Category : DeviceTypeAttribute
        {
            public override string Name => base.Name;

            public Category(params DRANOVEXDevCat[] combinations) : base([])
            {
                List<DRANOVEXDeviceType> list = [];
                foreach (var cat in combinations)
                {
                    list.AddRange(DeviceTypeQuery.FindOrMatches(combinations));
                }
                qualifier = new DeviceType() { Class = DRANOVEXDevCat.Vertex, AllowedTypes = list.ToArray() };
            }
        }
        public class DeviceAttribute : DeviceTypeAttribute
        {
            /// <summary>
            /// Built once, when the first DeviceAttribute is constructed, and then shared by all
            /// instances. A CommonQualifier value without qualifier attributes maps to AllowAll
            /// through ConvertToQualifier.
            /// </summary>
            private static Lazy<Dictionary<CommonQualifier, DeviceQualifier>> map = new(generateMap);
            private static Dictionary<CommonQualifier, DeviceQualifier> generateMap()
            {
                var map = new Dictionary<CommonQualifier, DeviceQualifier>();
                foreach (var val in Enums.GetValues<CommonQualifier>())
                {
                    var found = val.GetCustomAttributes().SelectType<DeviceQualifierAttribute>();
                    map.Add(val, found.ConvertToQualifier());
                }
                return map;
            }

            public DeviceAttribute(CommonQualifier value) : base([])
            {
                this.qualifier = map.Value[value];
            }
        }

    }
}
