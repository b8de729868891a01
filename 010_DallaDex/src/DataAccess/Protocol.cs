/*
 * Encodes batched memory reads for the debug protocol and decodes their replies.
 * SerializeReadArgument turns each field into a fixed-size read command through GenerateArgument
 * and appends the commands while the running command and reply sizes stay under the buffer limits.
 * For each accepted field it records where that field's data starts in the reply. It hands back a
 * serializer closure over those offsets and the total reply length; when that closure gets the
 * reply, TryOrDefault checks the length and builds one MemoryValue per accepted field, in order.
 */
using IxdaVel.API;
using IxdaVel.Communication;
using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Types;
using static IxdaVel.Communication.CommandArrayExtensions;
using static NorleRo.Classes.ByteArrayLinqExtension;

namespace DallaDex.DataAccess;

public class Protocol
{
    private const int HEADER_SIZE = 10;
    private const int READ_VALUE_ARG_SIZE = 8;

    public class ReadArgument
    {
        public delegate Validation<Telemetry> Serializer(ByteArray output);

        public ByteArray SerializeReadArgument(
            IEnumerable<MemoryField> fields,
            IBufferLimits limits,
            out Serializer serializer)
        {
            var argument = new ByteList(0);
            // outputBuffer sums the expected reply bytes and inputBuffer sums the command bytes of
            // the fields accepted so far.
            var outputBuffer = 0;
            var inputBuffer = 0;

            var serializers = new List<(MemoryField field, Func<ByteArray, MemoryValue> generator)>();

            foreach (var field in fields)
            {
                // This copy is made inside the loop, so each closure keeps its own field's offset;
                // capturing outputBuffer instead would give every closure the final total.
                var currentBufferPosition = outputBuffer;
                var param = GenerateArgument(field, out var responseByteCount);

                // The comparison uses >=, so the total must stay strictly below the limit; for
                // example, with InBufferSize 24 two 8-byte commands fit and a third (16 + 8 = 24)
                // ends the loop.
                if (param.Length + inputBuffer >= limits.InBufferSize)
                {
                    break;
                }

                // The same strict limit applies to the reply; later fields are not tried even if
                // they are smaller.
                if (responseByteCount + outputBuffer >= limits.OutBufferSize)
                {
                    break;
                }

                serializers.Add((field, input =>
                {
                    var from = currentBufferPosition;
                    var slice = input.Slice(from, responseByteCount);

                    return new MemoryValue
                    {
                        Address = field.Address,
                        Count = field.Count,
                        Value = slice
                    };
                }));

                inputBuffer += param.Length;
                outputBuffer += responseByteCount;

                argument.Add(param);
            }

            // After the loop outputBuffer holds the full expected reply length, and the closure
            // captures that value.
            serializer = input => TryOrDefault(input, outputBuffer, serializers);

            return argument;
        }

        private Validation<Telemetry> TryOrDefault(
            ByteArray             input,
            int                   expectedLength,
            IReadOnlyList<(MemoryField field, Func<ByteArray, MemoryValue> generator)> serializers)
        {
            // The length must match exactly; for example, fields of 4 and 8 response bytes expect
            // a 12-byte reply.
            if (input.Length != expectedLength)
            {
                return $"Unexpected response size {input.Length}. Expected {expectedLength}";
            }

            var items = new List<MemoryValue>();

            foreach (var (field, generator) in serializers)
            {
                // The first slice or build that throws ends decoding and reports that field's
                // address.
                try
                {
                    items.Add(generator(input));
                }
                catch(Exception e)
                {
                    return $"Error serializing {field.Address}. {e.Message}";
                }
            }

            return new Telemetry
            {
                Adresses = items
            };
        }

        public ByteArray GenerateArgument(
            MemoryField             field,
            out short               byteCount)
        {
            // The count is rounded up to whole words with a minimum of one: Count 3 gives 1 word
            // (4 bytes), Count 5 gives 2 words (8 bytes), and Count 8 gives 2 words.
            var wordCount = (short)(field.Count / 4);
            if (wordCount == 0)
            {
                wordCount = 1;
            }
            else if (field.Count % 4 != 0)
            {
                wordCount++;
            }

            byteCount = (short)(wordCount * 4);

            // Command layout: a fixed byte at position 0, the 4-byte address at positions 1 to 4,
            // the 2-byte word count at positions 5 to 6, and a fixed byte at position 7.
            return new CommandArray(READ_VALUE_ARG_SIZE)
                    .Set(0, (byte)'\xd0')
                    .Set(1, 4, field.Address)
                    .Set(5, 2, wordCount.ToByteArray())
                    .Set(7, (byte)'\xde');
        }
    }
}
