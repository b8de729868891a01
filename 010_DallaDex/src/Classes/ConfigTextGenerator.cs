/*
 * Builds a plain-text report of a device's factory parameters. Print joins a header with a body:
 * the header names the device type, the device number and the current UTC time, and the body lists
 * each parameter under its subsystem. The shared static instance produces both parts. Parameter
 * names are padded to a common length by NormalizeLength, so the values line up after a tab.
 */
using DallaDex.Communication;
using NorleRo.Formating;
using LanmeDex.Types;
using NorleRo.Types;
using NorleRo.Formatters;

namespace DallaDex.Classes
{
    public class ConfigTextGenerator
    {
        static private ConfigTextGenerator instance = new ConfigTextGenerator();

        static private ParameterTreeQuery query = new ParameterTreeQuery();

        static public string Print(DeviceTelemetry telmetry) {
            var text = new MultiLineText();

            text.Add(instance.header(telmetry.Owner));
            text.Add("\n");
            text.Add(instance.config(telmetry));

            return (string)text;
        }

        private string header(IDeviceIdentifier id) {
            return (string)new MultiLineText(new[] {
                $"Information file of {id.DeviceType.FriendlyName()} no. {id.DeviceID}",
                $"Date of Readout: \t {DateTime.UtcNow.FriendlyDateAndTime()}",
                new string('-', 30),
                ""
            });
        }

        private string config(DeviceTelemetry telmetry) {
            var parameter = telmetry.FactoryParameter;

            var nameLengthList = parameter.Select(p => p.Name.Length).ToList();

            // An empty parameter list makes Max throw before any text is built.
            int maxLength = nameLengthList.Max();

            var vaules = parameter.Select(p => p.Name).NormalizeLength();

            // Zip pairs each parameter with its padded name by position, and GroupBy keeps the
            // subsystems in the order they first appear.
            var subsystemmGroups = parameter.Zip(vaules)
                .Select(p => (p.Item1.Definition.Subsystem, p.Item2 + "\t" + p.Item1.Value.Text))
                .GroupBy(p => p.Item1);


            var strings = subsystemmGroups.Select(gr => {
                // Each group starts with a blank line and the subsystem name, followed by one
                // tab-indented "name<TAB>value" line per parameter.
                var result = "\n" + gr.Key.ToString() + "\n";
                result += string.Join('\n', gr.Select(p => "\t" + p.Item2));
                return result;
            });

            return string.Join("\n", strings);
        }
    }
}
