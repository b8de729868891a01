/*
 * Declares, for each data kind, which data class handles which devices. Each nested DataRuleSet
 * subclass names a VASDataType and lists DeviceDataRule entries built from device qualifiers with
 * IsImplementedBy. TryGetRule returns the first entry whose qualifier accepts a device. Rules
 * builds a new list on every read, and the qualifiers are instance fields, so each rule set
 * instance carries its own copies.
 */
using LanmeDex.Qualifiers;
using Serilog;
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.DeviceDataConfiguration.DataRules;
using LanmeDex.Types;
using NorleRo.Types;

namespace LanmeDex.DeviceConfiguration
{
    abstract class DataRuleSet
    {
        protected abstract List<DeviceDataRule> Rules { get; }
        public abstract VASDataType DataType { get; }

        public bool TryGetRule(DRANOVEXDevice device, out DeviceDataRule rule)
        {
            rule = null;
            // The query is lazy, so Any, FirstOrDefault and Count each run every qualifier again.
            // List order decides the winner when several rules accept a device; a warning is
            // logged but true is still returned.
            var selention = Rules.Where(r => r.Qualifier.IsQualified(device));
            if (selention.Any())
            {
                rule = selention.FirstOrDefault();
                if (selention.Count() > 1)
                    Log.Warning($"{device} has ambigous {nameof(DataRuleSet)} definition for {DataType}");
                return true;
            }
            return false;
        }

        protected virtual DeviceDataRule Default { get; set; } = null;




        /// <summary>
        /// Builds a qualifier from a predicate on the device's firmware version, such as fw =&gt;
        /// fw.Major &gt;= 3.
        /// </summary>
        protected IDeviceQualifier Firmware(Func<VersionNumber, bool> predicate) => DeviceQualifier.When(device => device.IsFirmware(predicate));

        #region DeviceTypes
        protected IDeviceQualifier SurveyV7 = DeviceQualifier.When(device
            => device.IsCategory(DRANOVEXDevCat.Survey).IsFirmware(fw => fw.Major >= 7));

        //Vertex Plus 
        protected IDeviceQualifier VertexPlus = DeviceQualifier.When(device
            => device.IsCategory(DRANOVEXDevCat.VertexPlus, DRANOVEXDevCat.VertexPlusPro));

        protected IDeviceQualifier VertexLite = DeviceQualifier.When(device
            => device.IsCategory(DRANOVEXDevCat.VertexPlus, DRANOVEXDevCat.VertexLite));

        #endregion


        /// <summary>
        /// VertexPlus and VertexLite both list DRANOVEXDevCat.VertexPlus, so a device both accept
        /// gets GPSData_Activity, the first entry, and the ambiguity warning is logged.
        /// </summary>
        public class GPS : DataRuleSet
        {
            public override VASDataType DataType => VASDataType.GPS;
            protected override List<DeviceDataRule> Rules => new()
            {
                VertexPlus.IsImplementedBy<GPSData_Activity>(), //Some Vertex Plus
                VertexLite.Or(SurveyV7).IsImplementedBy<GPSData>() //All Vertex Lite / Survey
            };
        }

        public class Mortality : DataRuleSet
        {
            public override VASDataType DataType => VASDataType.Mortality;
            protected override List<DeviceDataRule> Rules => new()
            {
                VertexPlus.Or(VertexLite).Or(SurveyV7).IsImplementedBy<MortilityData>(),
                DeviceQualifier.When(device =>device.IsPlush()).IsImplementedBy<MortilityData_8Byte>()

            };
        }

        public class Activity : DataRuleSet
        {
            public override VASDataType DataType => VASDataType.Activity;
            /// <summary>
            /// IsAlwaysImplementedBy builds the rule from the data type alone, with no device
            /// condition written here.
            /// </summary>
            protected override List<DeviceDataRule> Rules => new()
            {
                VASDataType.Activity.IsAlwaysImplementedBy<ActivityData>()
            };
        }

        public class Proximity : DataRuleSet
        {
            public override VASDataType DataType => VASDataType.Proximity;
            /// <summary>
            /// Splitting at major version 3 keeps the two rules apart: firmware 3.x or later maps
            /// to ProxData_3ByteID, and 2.x maps to ProxData_2ByteID.
            /// </summary>
            protected override List<DeviceDataRule> Rules => new()
            {
                VertexPlus.And(Firmware((fw)=>fw.Major >=3)).IsImplementedBy<ProxData_3ByteID>(),
                VertexPlus.And(Firmware((fw)=>fw.Major < 3)).IsImplementedBy<ProxData_2ByteID>()
            };
        }
        public class Acceleration : DataRuleSet
        {
            public override VASDataType DataType => VASDataType.ACC;
            protected override List<DeviceDataRule> Rules => new()
            {
                (VertexPlus).IsImplementedBy<AccData>()
            };

        }

        public class LogData : DataRuleSet
        {
            public override VASDataType DataType => VASDataType.LogData;
            protected override List<DeviceDataRule> Rules => new()
            {
                DeviceQualifier.Device(DRANOVEXDeviceType.DranovexDevTypeCamera).IsImplementedBy<CameraLogData>()
            };
        }
    }
}
