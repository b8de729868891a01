/*
 * Schedule sequences with an offset and a duration in minutes, in three variants: plain, with a
 * fix rate, and with a communication interval, both of those in seconds. The base keeps the two
 * shared values in the exchange-area field ea, and each variant's constructor points ea at its own
 * data model so Offset and Duration write into the object that Serialize outputs. Deserialize
 * replaces that model with the parsed one and re-points ea.
 */
using LanmeDex.DataModel;
using LanmeDex.Serialization;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;

namespace LanmeDex.Data;

public abstract class ScheduleSequenceBase : IMustHaveDefaultConstructor
{
    [Display("Offset", "min", "Offset in minutes")]
    public int Offset { get => ea.offset; set => ea.offset = value; }

    [Display("Duration", "min", "Duration in minutes")]
    public int Duration { get => ea.duration; set => ea.duration = value; }

    /// <summary>
    /// Replaced by each derived constructor shown, so Offset and Duration end up reading the
    /// derived data model.
    /// </summary>
    protected SchSeqBaseDM ea = new(); //!<exchangeArea
}

public class SchedSeqDefault : ScheduleSequenceBase, IDataSerializer<SchedSeqDefault>
{
    private SchSeqDefault _data = new();

    public SchedSeqDefault()
    {
        ea = _data;
    }

    public int DataLength => _data.DataSerializer.DataLength;

    public SchedSeqDefault Deserialize(ByteArray input)
    {
        // The serializer's result may be a new object, so ea is set again; otherwise Offset and
        // Duration would keep reporting the previous values.
        _data = _data.DataSerializer.Deserialize(input);
        ea = _data;

        return this;
    }

    /// <summary>
    /// Writes this instance's own data model.
    /// </summary>
    public ByteArray Serialize(SchedSeqDefault input) => _data.DataSerializer.Serialize(_data);
}

public class SchedSeqFixrate : ScheduleSequenceBase, IDataSerializer<SchedSeqFixrate>
{
    private SchSeqFixrateDM _data = new();

    public SchedSeqFixrate()
    {
        ea = _data;
    }


    [Display("Fixrate", "s", "Fixrate in seconds")]
    public int Fixrate { get => _data.fixrate; set => _data.fixrate = value; }
    public int DataLength => _data.DataSerializer.DataLength;

    public SchedSeqFixrate Deserialize(ByteArray input)
    {
        _data = _data.DataSerializer.Deserialize(input);
        ea = _data;

        return this;
    }

    public ByteArray Serialize(SchedSeqFixrate input) => _data.DataSerializer.Serialize(_data);
}

public class ScheduleSeqComm : ScheduleSequenceBase, IDataSerializer<ScheduleSeqComm>
{
    private SchSeqCommIntDM _data = new();

    public ScheduleSeqComm()
    {
        ea = _data;
    }


    [Display("Communication Intervall", "s", "Communication Intervall in seconds")]
    public int CommIntervall { get => _data.commIntervall; set => _data.commIntervall = value; }
    public int DataLength => _data.DataSerializer.DataLength;

    public ScheduleSeqComm Deserialize(ByteArray input)
    {
        _data = _data.DataSerializer.Deserialize(input);
        ea = _data;

        return this;
    }

    public ByteArray Serialize(ScheduleSeqComm input) => _data.DataSerializer.Serialize(_data);
}
