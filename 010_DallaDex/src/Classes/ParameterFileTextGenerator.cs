/*
 * Turns device telemetry into a parameter file: a header with file name, device name, ID and UTC
 * readout time above a dash rule, a blank line, then configuration text from the subclass.
 * Subclasses supply GetConfigText and can use the protected helpers to merge user over factory
 * parameters, group them by subsystem and show enum values by name. Extension methods wrap a bare
 * factory list into telemetry with an empty user list.
 */
using System;
using LanmeDex.Classes;
using LanmeDex.Data;
using LanmeDex.Parameters.Parsers;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Formatters;
using NorleRo.Formating;
using NorleRo.Linq;
using NorleRo.Types;
namespace DallaDex.Classes
{
    public abstract class ParameterFileTextGenerator : TextGenerator<Communication.DeviceTelemetry>
    {
        /// <summary>
        /// Delegate to create a friendly device name from an arbitrary device identifier
        /// </summary>
        public ToString<IDeviceIdentifier>  DeviceName { get; set; }  
        = id => DeviceNamingExtensions.FriendlyName(id);

        // Overridable method for configuration part
        protected abstract string GetConfigText(Communication.DeviceTelemetry telemetry);

        // Sealed method that implements the interface
        public sealed override string GenerateText(Communication.DeviceTelemetry telemetetry)
        {
            var file = new MultiLineText();
            file.Add(Header(telemetetry.Owner));
            file.Add("");
            // With no factory parameters the configuration part is empty text and GetConfigText is
            // not called, even if user parameters exist.
            file.Add(telemetetry.FactoryParameter.Empty() ? "" : GetConfigText(telemetetry));
            return file;
        }

        private string Header(IDeviceIdentifier id)
        {
            var header = $"{FileName} of {DeviceName(id)} no. {id.DeviceID}";
            // The normalizer is built from the header line; the date line goes through it and the
            // dash rule takes its MaxLength as its length.
            var padder = new NorleRo.StringFormating.TextWidthNormalizer(header);

            var file = new MultiLineText();
            file.Add(header);
            file.Add(padder.Pad("Date of Readout:",System.DateTime.UtcNow.FriendlyDateAndTime(true) ?? ""));
            file.Add(new string('-', padder.MaxLength));
            return file;
        }
        protected List<GroupedParameter> GroupBySubsytem(ParameterList list)
        {
            // Groups are ordered by subsystem key, so blocks follow subsystem order whatever the
            // order of the input list.
            return list
                .GroupBy(p => p.Definition.Subsystem)
                .OrderBy(g => g.Key)
                .Select(g => new GroupedParameter { Subsystem = g.Key, Parameters = new ParameterList(g.ToArray()) })
                .ToList();
        }
        protected bool isDefined(ParameterList list, Parameter id, out Parameter<ParameterValue> value)
        {
            // Defined means the ID is present and its data is not all-FF, the state
            // MergeUserWithFactory treats as cleared.
            return list.ContainsID(id, out value) && !value.Value.Data.AllFF();
        }
        /// <summary>
        /// Overrides the parameters from the factory list with these from the user list, if some are defined
        /// </summary>
        protected ParameterList MergeUserWithFactory(Communication.DeviceTelemetry _tel)
        {
            ParameterList pList = new ParameterList(false);
            // Asign all factory parameters
            pList.Add(_tel.FactoryParameter.ToArray());

            // use all user data parameters, which are not 'nothing', to override the factory parameters
            ParameterList merged = pList;
            foreach (var p in _tel.UserParamter)
            {
                bool containsID = merged.ContainsID(p, out Parameter<ParameterValue> _);
                bool notCleared = !p.Value.Data.AllFF();
                // A user parameter replaces the factory one unless its data is all-FF; an all-FF
                // one is still added when no factory parameter has that ID. Example: factory ID 5
                // = 10; user ID 5 = FF FF keeps 10, user ID 7 = FF FF is added.
                if (notCleared || !containsID)
                    merged.AddOrUpdate(p);
            }

           return merged;
        }
        protected string DisplayValue(Parameter<ParameterValue> value)
        {
            // Enum-serialized values are shown as '[value] name'; every other value uses its Text.
            if (value.ValueDefinition.Serializer is ParameterEnumSerializer es)
                return EnumValueDisplay(value, es);        
            return value.Value.Text;
        }

        protected record GroupedParameter
        {
            public DeviceSubsystem Subsystem { get; init; }
            public ParameterList Parameters { get; init; }
        }

        protected string EnumValueOptions(ParameterEnumSerializer serializer)
        {
            // Yields text such as "'0': Off,'1': On", entries separated by a comma alone.
            ToString<EnumValue> enumName = v => $"'{v.Value}': {v.Name}";
            return string.Join(',', serializer.Values.SelectFriendly(enumName));
        }
        protected string EnumValueDisplay(Parameter<ParameterValue> pValue, ParameterEnumSerializer serializer)
        {
            // When the integer value is not a defined enum entry, such as 7 on a 0/1 enum, the
            // plain text is shown instead.
            if(!serializer.Values.IsDefined(pValue.Value.Data.ToInt(),out EnumValue Enum ))
                return pValue.Value.Text;
            return $"[{Enum.Value}] {Enum.Name}";
        }
    }

    public static class ParameterFileTextGeneratorExtensions
    {
        public static string GenerateText(this ParameterFileTextGenerator self, ParameterList factory, IDeviceIdentifier device)
        {
            // Hardware identifiers stay the owner; any other identifier type is replaced by
            // HardwareIdentifier.UNDEFINED.
            if (device is HardwareIdentifier hardware)
                return GenerateText(self, factory, hardware);
            return self.GenerateText(new Communication.DeviceTelemetry(factory, new ParameterList(false)) { Owner = HardwareIdentifier.UNDEFINED });
        }

        public static string GenerateText(this ParameterFileTextGenerator self, ParameterList factory, HardwareIdentifier device)
        {
            return self.GenerateText(new Communication.DeviceTelemetry(factory, new ParameterList(false)) { Owner = device });
        }
    }
}
