/*
 * Top-level schedule container holding rules of type TRule, whose sequences are of type TSeq; its
 * byte size comes from an internal data model with a single variable-length rules field.
 */
using System.Collections.Generic;
using NorleRo.Attributes;
using LanmeDex.Serialization;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Extensions;
using LanmeDex.DataModel;

namespace LanmeDex.Data;

public class ScheduleBase
{
    protected ByteArray rawData;

    public bool hasSkipCount = false;
}

public partial class Schedule<TRule, TSeq> : ScheduleBase, IDataSerializer<Schedule<TRule, TSeq>>
    where TRule : IDataSerializer<TRule>, IMustHaveDefaultConstructor
    where TSeq : IDataSerializer<TSeq>, IMustHaveDefaultConstructor
{
    private ScheduleDataModel _container = new();

    [Display("Rules", "", "Defined rules for this schedule")]
    public List<TRule> Rules { get; set; }


    /// <summary>
    /// Asks the container model's serializer for its length, so the value does not depend on the
    /// Rules list.
    /// </summary>
    public int DataLength => _container.DataSerializer.DataLength;

    public Schedule<TRule, TSeq> Deserialize(ByteArray input)
    {
        return this;
    }
}
