/*
 * Turns a raw debug log buffer into time-ordered records. DeserilizeLog looks for 14-byte frames
 * that start with 0xD0 and end with 0xDE, and deserializes each one into an Item. Each Item is
 * named after its hex address. The list is then sorted by Time and every StackDepth is made
 * non-negative. MemoryValue pairs an address and count with the bytes read there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace DallaDex.DataAccess
{
    public class DebugLog
    {
        /// <summary>
        /// The Item constructor is built once, on the first deserialization, and reused for every
        /// frame after that.
        /// </summary>
        static System.Lazy<ByteFieldCtor> byteField = new System.Lazy<ByteFieldCtor>(() => ByteField.CreateConstructor<Item>().Value);
        public class Item : ByteField, IMayHaveName, IHasID
        {
            [BytePosition(2)] public short Sequence;
            [BytePosition(6, 3)] public int Time;
            [BytePosition(10, 7)] public int Address;
            [BytePosition(12, 11)] public short StackDepth;

            public string? Name { get; set; }
            public int ID => Address;
        }

        const byte LOG_START = 0xD0;
        const byte LOG_END = 0xDE;

        public static Item[] DeserilizeLog(ByteArray array)
        {
            List<Item> items = new();
            var remainder = new ByteArrayEnumerator(array);

            while (remainder.Remainder.Length > 0)
            {
                if (remainder.TryPeek(0, out byte byteStart))
                {
                    // A frame covers offsets 0 to 13. If the start marker is absent, or the end
                    // marker is missing or lies past the buffer, the scan moves on by one byte.
                    // Fewer than 14 remaining bytes are therefore dropped one at a time until the
                    // loop ends.
                    if (byteStart != LOG_START || !remainder.TryPeek(13, out var byteEnd) || byteEnd != LOG_END)
                    {
                        remainder.Take(1);
                        continue;
                    }
                }


                // The whole 14-byte frame is consumed here, so a frame that then fails to
                // deserialize is skipped rather than rescanned.
                if (remainder.TryTake(14, out var readLog) && readLog[0] == LOG_START)
                {
                    if (readLog[13] != LOG_END)
                    {
                        break;
                    }

                    var validity = byteField.Value.DeserializeByteField<Item>(readLog, out var rem);

                    if (validity.Success)
                    {
                        // An address of 0x1A2B gives the name "function@00001a2b", since the
                        // format is eight lowercase hex digits with zero padding.
                        items.Add(validity.Value.Named($"function@{validity.Value.Address:x8}"));
                        continue;
                    }
                }

            }

            if (items.Any())
            {
                items.Sort((a, b) => a.Time.CompareTo(b.Time));
                // Sorting by Time happens first, and after that each record's StackDepth is
                // replaced by its absolute value.
                items.ForEach(l => l.StackDepth = (short)Math.Abs(l.StackDepth));
            }

            return items.ToArray();
        }
    }


    public class MemoryValue : MemoryField, IHasValue<ByteArray>
    {
        public ByteArray Value { get; set; } = new ByteArray();
    }
}
