/*
 * Turns bytes into ByteField objects and back. Each method either gets a ByteFieldCtor from
 * ByteField.CreateConstructor or uses the one it is given. Reading an item always means CreateNew
 * followed by Setter. When the global LogDeserialization switch is on, each parsed item is also
 * written to the Serilog debug log as a printed table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using LanmeDex.Types.Attributes;
using NorleRo;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace NorleRo.Classes
{
    public static class ByteFieldSerializerExtensions
    {
        public static bool LogDeserialization { get; set; } = false;

        public static ByteArray Serialize<TByteField>(this TByteField self) where TByteField : ByteField
        {
            // A new constructor is requested from the analyzer on each call, and its Validation is
            // unwrapped with Value.
            return ByteField.CreateConstructor<TByteField>().Value.Serializer(self);
        }
        public static int ItemLength<TByteField>(this TByteField self) where TByteField : ByteField
        {
            return ByteField.CreateConstructor<TByteField>().Value.ItemLength;
        }
        /// <summary>
        /// Because this is an iterator, the type check and its exception run only when enumeration
        /// starts, not when Batch is called.
        /// </summary>
        public static IEnumerable<TByteField> Batch<TByteField>(this ByteFieldCtor self, ByteArray input) where TByteField : ByteField
        {
            if (!self.PageType.Is<TByteField>())
            {
                throw new ArgumentException($"{self.PageType.Name} must be of type {typeof(TByteField).Name}");
            }

            foreach (ByteArray item in input.Batch(self.ItemLength, true, false))
            {
                ByteField result = self.CreateNew();
                self.Setter(item, result);

                if (LogDeserialization)
                    Log.Debug($"{self.PageType.Name} {item}: \n{ByteField.Print(result)}");

                // The `as` cast gives null for any item that is not a TByteField.
                yield return result as TByteField;
            }
        }

        /// <summary>
        /// On success the tail skips ItemLength bytes, so 10 input bytes with ItemLength 4 leave 6;
        /// on a short input the tail is the untouched input.
        /// </summary>
        public static Validation<ByteField> DeserializeByteField(this ByteFieldCtor self, ByteArray input, out ByteArray tail)
        {
            tail = input;
            if (input.Length < self.ItemLength)
            {
                return $"Unexpected array size";
            }

            var result = self.CreateNew();
            // Setter receives the whole input, not only the first ItemLength bytes.
            self.Setter(input, result);

            tail = input.Skip(self.ItemLength);
            if (LogDeserialization)
                Log.Debug($"{self.PageType.Name} {input.Take(self.ItemLength)}: \n{ByteField.Print(result)}");
            return result;
        }
        /// <summary>
        /// Runs the untyped version first, then accepts the result only if it is a TData and
        /// reports a mismatch otherwise.
        /// </summary>
        public static Validation<TData> DeserializeByteField<TData>(this ByteFieldCtor self, ByteArray input, out ByteArray tail) where TData : ByteField, new()
        {
            var result = DeserializeByteField(self, input, out tail);

            if (result.HasValue)
            {
                if (result.Value is TData t)
                    return t;
                else
                    return $"{result.GetType().Name} not of type {typeof(TData).Name}";
            }

            // Logs only the failure path here; a successful read was already logged by the untyped
            // call.
            if (LogDeserialization)
                Log.Debug($"{self.PageType.Name} {input.Take(self.ItemLength)}: \n{result.Message}");

            return result.Message;
        }
    }

}
