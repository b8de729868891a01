/*
 * Snapshot of a parameter write: values to write, the parameters that may be written, those
 * ignored, and the telemetry the values were compared against.
 */
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Interfaces;

namespace DevUI.UserControls.Parameters;

public class ParameterWriteConfig
{
    /// <summary>
    /// A bare ParameterList converts to a config whose available selection is the list's own
    /// parameters, with nothing ignored.
    /// </summary>
    public static implicit operator ParameterWriteConfig(ParameterList writelist) => new ParameterWriteConfig(writelist, writelist.AsSelection(), Selection.Empty);
    public ParameterList WriteList { get; }
    public Selection Ignored { get; }
    /// <summary>
    /// Equals is not overridden in this class, so this is reference equality: NotNull is false only
    /// for the Empty instance itself.
    /// </summary>
    public bool NotNull => !Equals(Empty);
    /// <summary>
    /// Non-empty when there are values to write or when the ignored selection differs from the
    /// baseline the tree handle recorded.
    /// </summary>
    public bool NotEmpty => WriteList.Any() || _ignoredChangedFlag;

    internal bool _ignoredChangedFlag { get; init; }
    public Selection Available { get; private set; } = Selection.Empty;
    public ParameterList Telemetry { get; init; } = ParameterList.Empty;

    public ParameterWriteConfig(ParameterList writeList, Selection availableParameters, Selection ignoredParameters)
    {
        WriteList = writeList;
        Ignored = ignoredParameters;
        Available = availableParameters;

    }
    public static ParameterWriteConfig Empty { get; } =
        new(new ParameterList(false), new Selection(Array.Empty<int>()), new Selection(Array.Empty<int>()));
}
