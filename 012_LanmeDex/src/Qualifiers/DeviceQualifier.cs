/*
 * A qualifier tree that decides from a SoftwareIdentifier whether a device qualifies. Leaf nodes
 * test the PCB device type, or compare the major number of the firmware or PCB version against a
 * bound. Composite nodes combine their children with AND or OR, and AllowAll and AllowNone give
 * fixed answers. Every node can also describe itself as readable text through ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Devices;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using static LanmeDex.Qualifiers.DeviceQualifier.Composite;

namespace LanmeDex.Qualifiers;
 

public abstract class DeviceQualifier : Named,IDeviceQualifier
{
    public abstract bool IsQualified(SoftwareIdentifier software);
    public static IDeviceQualifier FromAttributes(params DeviceQualifierAttribute[] qualifer) => qualifer.ConvertToQualifier();

    private class _all : DeviceQualifier
    {

        /// <summary>
        /// AllowAll and AllowNone are the two shared instances, and their answer ignores the
        /// software entirely.
        /// </summary>
        public bool Default { get; init; } = true;
        public override bool IsQualified(SoftwareIdentifier software) => Default;

        public override string ToString() => "All Devices";
    }
    

    public static DeviceQualifier AllowAll { get; } = new _all() { Default = true };
    public static DeviceQualifier AllowNone { get; } = new _all() { Default = false };

    public enum _compare
    {
        Equal,
        Lesser,
        Greater
    }

    public abstract class Composite : DeviceQualifier
    {
        /// <summary>
        /// With no children, AND answers true because All holds on an empty array, and OR answers
        /// false because Any finds nothing.
        /// </summary>
        public DeviceQualifier[] Qualifiers { get; set; } = [];

        public override string ToString() => string.Join(", ", from s in Qualifiers select s.ToString());

        public class AND : Composite
        {
           

            public override bool IsQualified(SoftwareIdentifier software) => Qualifiers.All(q => q.IsQualified(software));
            public override string ToString() => string.Join(" AND ", from s in Qualifiers select s.ToString());

        }
        public class OR : Composite
        {
            

            public override bool IsQualified(SoftwareIdentifier software) => Qualifiers.Any(q => q.IsQualified(software));
            public override string ToString()
                => string.Join(" OR ", from s in Qualifiers select s.ToString());

        }
    }
   
    

    public abstract class Version : DeviceQualifier
    {
        
        /// <summary>
        /// Comparer picks the direction, Include decides whether an equal major also passes for
        /// Lesser and Greater, and Major is the bound. Include has no effect with Equal.
        /// </summary>
        public _compare Comparer;
        public bool Include = true;
        public int Major;

        protected abstract VersionNumber GetVersion(SoftwareIdentifier software);

        public override string ToString()
        {

            string msg = Comparer switch
            {
                _compare.Equal => $"V{Major}",
                _compare.Lesser => $"less than V{Major}",
                _compare.Greater => $"greater than V{Major}",
                _ => "provided?"
            };
            // Example: a FirmwareVersion with Greater, Include true and Major 2 reads
            // "FirmwareVersion must be equal or greater than V2", because GetType().Name gives the
            // concrete subclass.
            if (Include && Comparer != _compare.Equal) { msg = "equal or " + msg; }
            return this.GetType().Name + " must be " + msg;
        }
        public sealed override bool IsQualified(SoftwareIdentifier software)
        {

            var version = GetVersion(software);
            // Software whose firmware or PCB version is null never qualifies, whatever the
            // comparison is.
            if (version is null)
            {

                return false;
            }

            int major = version.Major;
            // Only the major number is compared. Example: Lesser with Major 3 passes major 3 when
            // Include is true and rejects it when Include is false; major 2 passes either way.
            return Comparer switch
            {
                _compare.Equal => major == Major,
                _compare.Lesser => Include ? major <= Major : major < Major,
                _compare.Greater => Include ? major >= Major : major > Major,
                _ => false
            };
        }


    }

    public class FirmwareVersion : Version
    {
        protected override VersionNumber GetVersion(SoftwareIdentifier software)
        {
            return software.FirmwareVersion;
        }
    }
    public class PCBVersion : Version
    {
        protected override VersionNumber GetVersion(SoftwareIdentifier software)
        {
            return software.PCB.Version;
        }
    }
    public class DeviceType : DeviceQualifier
    {
        public DRANOVEXDeviceType[] AllowedTypes = [];
        public DRANOVEXDevCat? Class;

        public override bool IsQualified(SoftwareIdentifier software)
        {
            return IsQualified(software.PCB.DeviceType);
        }
        /// <summary>
        /// An empty AllowedTypes array rejects every type.
        /// </summary>
        public bool IsQualified(DRANOVEXDeviceType type)
            => AllowedTypes.Contains(type);

        public override string ToString()
        {
            var str = string.Join(", ", AllowedTypes);
            if ((Class ?? null) is not null)
            {
                str = $"class {Class} [{str}]";
            }
            return "Device Type must be any of " + str;
        }
    }
}
