/*
 * Base for text generators over DRANOVEXDeviceData. GenerateText either returns the subclass
 * content alone, or prefixes it with a header block and a blank line when GenerateHeader is set.
 * Header rows are padded to a common width by a TextWidthNormalizer seeded with the title, and
 * closed by a dash rule of its MaxLength. The instance header names the device and data type
 * through the replaceable DeviceName and TypeName delegates, while the static Header uses the
 * device type's friendly name instead.
 */
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.StringFormating;
using DallaDex.Communication;
using IxdaVel.Types;
using NorleRo.Formating;
using NorleRo.Formatters;
using NorleRo.Types;

namespace DallaDex.Classes;


public abstract class DataTextGeneratorBase : TextGenerator<DRANOVEXDeviceData>
{
    protected abstract string generateDataContent(DRANOVEXDeviceData input);

    public override string FileName => "Data Content";

    /// <summary>
    /// Replace this to change how the owning device is named in the title line of generateHeader.
    /// </summary>
    public Func<IDeviceIdentifier, string> DeviceName { get; set; } = (id) => id.FriendlyName();

    /// <summary>
    /// The default renders the data type with its plain ToString.
    /// </summary>
    public Func<VASDataType, string> TypeName { get; set; } = (type) => $"{type}";

    /// <summary>
    /// Because this is sealed, subclasses shape output only through generateDataContent and
    /// generateHeader.
    /// </summary>
    public sealed override string GenerateText(DRANOVEXDeviceData input)
    {
        if (!GenerateHeader)
            return generateDataContent(input);

        var lines = new MultiLineText();
        lines.Add(generateHeader(input));
        lines.Add("");
        lines.Add(generateDataContent(input));
        return lines;
    }

    /// <summary>
    /// Static header for callers without a DRANOVEXDeviceData. It uses the device type's friendly name
    /// rather than the DeviceName hook.
    /// </summary>
    public static string Header(DRANOVEXDevice device, string DataName)
    {
        var id = device;
        var info = device.DeviceType.FriendlyName();
        var deviceTitle = $"Device: {info} no. {id.DeviceID}";

        var title = deviceTitle;

        var formater = new TextWidthNormalizer(title);

        var lines = new MultiLineText();
        lines.Add(title);

        lines.Add(formater.Pad("Type of data:", DataName + " data"));
        // This is the moment of generation in UTC, not a time taken from the data. The ?? "" keeps
        // the row printable if formatting yields null.
        lines.Add(formater.Pad("Date of Readout:", DateTime.UtcNow.FriendlyDateAndTime(true) ?? ""));
        lines.Add(new string('-', formater.MaxLength));

        return lines;
    }

    protected virtual string generateHeader(DRANOVEXDeviceData input)
    {
        var id = input.Owner;

        var type = TypeName(input.DataType);


        var info = DeviceName(id);
        // With the default FileName, a device named X with ID 12 gives "Data Content of X no. 12".
        var deviceTitle = $"{FileName} of {info} no. {id.DeviceID}";

        var title = deviceTitle;

        var formater = new TextWidthNormalizer(title);

        var lines = new MultiLineText();
        lines.Add(title);

        lines.Add(formater.Pad("Type of data:", type + " data"));
        lines.Add(formater.Pad("Date of Readout:", DateTime.UtcNow.FriendlyDateAndTime(true) ?? ""));
        lines.Add(new string('-', formater.MaxLength));

        return lines;
    }
}

public class DataTextGenerator : DataTextGeneratorBase
{
    /// <summary>
    /// A null value interpolates to an empty string.
    /// </summary>
    protected virtual string MapValue(object value)
    {
        return $"{value}";
    }

    protected override string generateDataContent(DRANOVEXDeviceData data)
    {
        return "NOT IMPLEMENTED";
    }
}
