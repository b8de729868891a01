/*
 * Converts a schedule's rules to and from a flat byte sequence. Each rule is written as a header
 * record followed by exactly AmountSequences fixed-length sequence records. Rules are laid out one
 * after another with no separator. Deserialize keeps cutting one rule off the front of the
 * remaining bytes until nothing is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo;
using NorleRo.Types;
using NorleRo.CRC;
using LanmeDex.Serialization;
using NorleRo.Classes;
using LanmeDex.Classes;

namespace LanmeDex.Schedules
{
    public class ScheduleRuleSerializer<THeader, TSequence>
    where THeader : ByteField, IRuleHeader, ISettable<Schedule.Rule>, new()
    where TSequence : ByteField, ISettable<Schedule.Sequence>, new()
    {

        private static System.Lazy<ByteFieldCtor> headerSerializer = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<THeader>().Value);
        private static System.Lazy<ByteFieldCtor> ruleSerializer = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<TSequence>().Value);

        public List<Schedule.Rule> Deserialize(ByteArray payload)
        {
            var tail = payload;
            List<Schedule.Rule> rules = new();

            while (tail.Length > 0)
            {
                // Each pass consumes one rule's bytes and continues with the remainder. A
                // truncated rule makes deserialize throw.
                var (header, Sequences) = deserialize(tail, out tail);
                Schedule.Rule rule = header.Get();
                rule.Sequences = Sequences.Select(r => r.Get()).ToList();

                rules.Add(rule);

            }
            return rules;
        }

        public ByteArray Serialize(List<Schedule.Rule> schedule)
        {
            var data = new ByteArrayVector();

            foreach (var rule in schedule)
            {
                THeader header = new THeader();
                header.Set(rule);

                // The count is cast to byte, so more than 255 sequences wrap. serialize assigns
                // the same value again from the list it receives.
                header.AmountSequences = (byte)rule.Sequences.Count;
                var sequence = rule.Sequences.Select(s =>
                {
                    TSequence seq = new TSequence();
                    seq.Set(s);
                    return seq;
                }).ToList();


                data.Add(serialize(header, sequence));
            }

            return data.Flatten();
        }

        private (THeader header, List<TSequence> Sequences) deserialize(ByteArray input, out ByteArray tail)
        {
            var header = headerSerializer.Value.DeserializeByteField<THeader>(input, out input);

            // The header's count fixes how many bytes the sequences take. For example, 3 sequences
            // with an ItemLength of 6 give 18 bytes. With 25 bytes left after the header, 18 go to
            // the sequences and 7 form the tail for the next rule.
            var expSize = header.Value.AmountSequences * ruleSerializer.Value.ItemLength;

            if (input.Length < expSize)
                throw new SerializationException($"Input Size error [{typeof(THeader).Name} {typeof(TSequence).Name}[]] : got {input.Length} required {expSize}");

            var sequenceInput = input.Take(expSize);
            var tail_temp = input.Skip(expSize);

            input = sequenceInput;
            tail = tail_temp;

            var rules = new List<TSequence>();

            // The slice is an exact multiple of ItemLength, so this loop reads exactly
            // AmountSequences records.
            while (input.Length > 0)
            {
                rules.Add(ruleSerializer.Value.DeserializeByteField<TSequence>(input, out input));
            }

            return (header, rules);
        }

        /// <summary>
        /// Writes the header first and then each sequence in list order, which is the order
        /// deserialize expects.
        /// </summary>
        private ByteArray serialize(THeader header, List<TSequence> rules)
        {
            header.AmountSequences = (byte)rules.Count;

            var output = new ByteArrayVector();
            output.Add(headerSerializer.Value.Serializer(header));

            foreach (var rule in rules)
            {
                output.Add(ruleSerializer.Value.Serializer(rule));
            }
            return output.Flatten();
        }

    }
}
