/*
 * Schedule rules in two byte layouts, with and without a skip count, each carrying a list of
 * sequences of type TSeq. Both variants keep their header fields in a private data model and point
 * the shared base field eb at that same object, so SequenceCount and the variant's own properties
 * edit what Serialize writes. Deserialize parses the header, then splits the trailing sequence
 * bytes into TSeq items; Serialize rebuilds that byte run from Sequences and sets the count before
 * writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.DataModel;
using LanmeDex.Serialization;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;

namespace LanmeDex.Data;

public class SchedRuleBase<TSeq>
    where TSeq : IDataSerializer<TSeq>, IMustHaveDefaultConstructor
{
    /// <summary>
    /// Aliases the derived class's data model; both constructors and both Deserialize methods
    /// reassign it so SequenceCount reads the current object.
    /// </summary>
    protected SchRuleBaseDM eb;

    [Display("sequence count", "", "Amount of sequences defined for this rule")]
    public byte SequenceCount { get => eb.sequenceCount; set => eb.sequenceCount = value; }

    /// <summary>
    /// Held on this object only; the startTime field of eb is a separate value, and that field is
    /// the one the serializer reads and writes.
    /// </summary>
    [Display("Start Time", "days", "Schedule start time in days from 1.1.2000")]
    public DateTime StartTime { get; set; }

    [Display("End Time", "days", "Schedule end time in days from 1.1.2000")]
    public DateTime EndTime { get; set; }

    [Display("Sequences", "", "Sequences defined for this rule")]
    public List<TSeq> Sequences { get; set; }
}

public class ScheduleRuleNoSkipCount<TSeq> : SchedRuleBase<TSeq>, IMustHaveDefaultConstructor, IDataSerializer<ScheduleRuleNoSkipCount<TSeq>>
    where TSeq : IDataSerializer<TSeq>, IMustHaveDefaultConstructor
{
    private SchRuleDefaultDM _data = new();

    public ScheduleRuleNoSkipCount()
    {
        eb = _data;
    }

    [Display("Period length", "min", "Period length in minutes")]
    public int PeriodLength { get => _data.periodLength; set => _data.periodLength = value; }
    public int DataLength => _data.DataSerializer.DataLength;

    public ScheduleRuleNoSkipCount<TSeq> Deserialize(ByteArray input)
    {
        _data = _data.DataSerializer.Deserialize(input);
        eb = _data;

        Sequences = new List<TSeq>();
        var ls = new ListSerializer<TSeq>();
        var stream = _data.sequences;
        int length = 0;
        
        byte count = this.SequenceCount;

        // Reads at most SequenceCount items and stops early once the bytes run out; fromStream
        // hands back the unread rest. Example: count 2, items of 4 bytes and a 10-byte stream give
        // two items and length 8.
        while(count> 0 && stream.Length > 0)
        {
            var seqItem = ls.fromStream(stream, out stream);
            Sequences.Add(seqItem);
            length+= seqItem.DataLength;
            count--;
        }

        // Trims the stored byte run to the bytes actually consumed, dropping the 2 trailing bytes
        // in the example above.
        _data.sequences = (ByteArray)_data.sequences.Take(length).ToArray();

        eb = _data;

        return this;
    }

    public ByteArray Serialize(ScheduleRuleNoSkipCount<TSeq> input)
    {
        _data.sequences = new ListSerializer<TSeq>().toStream(Sequences);
        // The byte cast wraps above 255, so a list of 256 sequences is written with a count of 0.
        _data.sequenceCount = (byte)Sequences.Count;

        return _data.DataSerializer.Serialize(_data);
    }

}

public class ScheduleRuleWithSkipCount<TSeq> : SchedRuleBase<TSeq>, IMustHaveDefaultConstructor, IDataSerializer<ScheduleRuleWithSkipCount<TSeq>>
    where TSeq : IDataSerializer<TSeq>, IMustHaveDefaultConstructor
{
    private SchRuleSkipCountDM _data = new();

    public ScheduleRuleWithSkipCount()
    {
        eb = _data;
    }

    [Display("Skip Count", "", "The skip count in this rule")]
    public byte SkipCount { get => _data.skipCount; set => _data.skipCount = value; }

    [Display("Period length", "min", "Period length in minutes")]
    public int PeriodLength { get => _data.periodLength; set => _data.periodLength = value; }
    public int DataLength => _data.DataSerializer.DataLength;

    public ScheduleRuleWithSkipCount<TSeq> Deserialize(ByteArray input)
    {
        _data = _data.DataSerializer.Deserialize(input);
        eb = _data;

        // Hands the whole sequence byte run to the list overload instead of counting items by
        // SequenceCount.
        Sequences = new ListSerializer<TSeq>().fromStream(_data.sequences);
        
        return this;
    }

    public ByteArray Serialize(ScheduleRuleWithSkipCount<TSeq> input)
    {
        _data.sequences = new ListSerializer<TSeq>().toStream(Sequences);
        _data.sequenceCount = (byte)Sequences.Count;

        return _data.DataSerializer.Serialize(_data);
    }
}
