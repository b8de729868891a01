/*
 * Frames a schedule payload with a header that carries its CRC, its length and a skip-count flag,
 * and checks that framing when reading. ScheduleSerializer connects this header step to
 * ScheduleRuleSerializer. Reading checks the header and then decodes the rules from the payload.
 * Writing encodes the rules and then puts a header in front.
 */
using System;
using System.Linq;
using NorleRo;
using NorleRo.Classes;
using LanmeDex.Data;
using NorleRo.CRC;
using System.Diagnostics.Tracing;
using LanmeDex.Serialization;
using LanmeDex.Classes;

namespace LanmeDex.Schedules
{
    public sealed class ScheduleHeaderSerializer<THeader> where THeader : ByteField, IScheduleHeader, new()
    {
        private static System.Lazy<ByteFieldCtor> headerSerializer = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<THeader>().Value);

        public Validation<THeader> CheckHeader(ByteArray data, out ByteArray payload)
        {
            // The out parameter must be assigned on every path, so early failures return it as
            // default.
            payload = default;

            // An empty input, or one made only of 0xFF bytes, is reported as an empty schedule
            // before any header decoding.
            if (data.Length == 0 || data.AllFF())
                return "Empty Schedule";

            var headerResult = headerSerializer.Value.DeserializeByteField<THeader>(data, out payload);
            if (headerResult.Failed(out var error))
                return error;

            var header = headerResult.Value;
            // The CRC is checked before the length, so a corrupted payload reports a CRC error
            // even if its length is also wrong.
            if (!payload.CheckCRC(header.PayloadCRC))
                return "CRC Error";

            // Everything after the header counts as payload, so trailing extra bytes fail here.
            if (header.PayloadLength != payload.Length)
                return "Invalid Payload length";

            return header;
        }
        /// <summary>
        /// Builds the header from the payload's own CRC and length and the skip count flag, and puts
        /// it in front of the payload. A payload longer than short.MaxValue wraps to a negative length
        /// when cast.
        /// </summary>
        public ByteArray WithHeader(ByteArray Payload, bool HasSkipCount = false) => serializeHeader(new THeader
        {
            PayloadCRC = Payload.CalculateCRC(),
            PayloadLength = (short)Payload.Length,
            HasSkipCount = HasSkipCount
        }).Concat(Payload);
        private ByteArray serializeHeader(THeader header) => headerSerializer.Value.Serializer(header);
    }
    public abstract class ScheduleSerializer<THeader, TRule, TSequence> : DRANOVEXSchedule
    where THeader : ByteField, IScheduleHeader, new()
    where TRule : ByteField, IRuleHeader, ISettable<Schedule.Rule>, new()
    where TSequence : ByteField, ISettable<Schedule.Sequence>, new()
    {
        private static ScheduleRuleSerializer<TRule, TSequence> serializer = new ScheduleRuleSerializer<TRule, TSequence>();
        private static ScheduleHeaderSerializer<THeader> headerSerializer = new ScheduleHeaderSerializer<THeader>();

        /// <summary>
        /// On failure, the error is returned and Rules keeps its previous value. On success, Rules
        /// is replaced and this object is returned.
        /// </summary>
        public override Validation<DRANOVEXData> DeserializeData(ByteArray input)
        {
            if (headerSerializer.CheckHeader(input, out var payload).Failed(out var error))
                return error;

            Rules = serializer.Deserialize(payload);
            return this;
        }
        public override ByteArray SerializeData(DRANOVEXData data)
        {
            // Data that is not a schedule serializes to an empty array, with no header at all.
            if(!(data is DRANOVEXSchedule model))
                return new ByteArray();

            var payload = serializer.Serialize(model.Rules);
            // Always writes HasSkipCount as false.
            return headerSerializer.WithHeader(payload);
        }
    }
}
