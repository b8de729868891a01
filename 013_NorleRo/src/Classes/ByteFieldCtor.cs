/*
 * Bundles the delegates that create, fill and serialize one ByteField type, each with a harmless
 * default. Typed<T> puts a T-shaped face on the same constructor, and Set creates a fresh object
 * before running Setter on it.
 */
using System;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
    public class ByteFieldCtor<T> where T : ByteField
    {

    }

    public class ByteFieldCtor
    {
        public class Typed<T> where T : ByteField, new()
        {
            public required ByteFieldCtor Ctor { get; init; }

            /// <summary>
            /// Reads the Validation's Value directly, so the caller receives a T and the remaining
            /// bytes.
            /// </summary>
            public T Deserialize(ByteArray input, out ByteArray tail) => Ctor.DeserializeByteField<T>(input, out tail).Value;
            public ByteArray Serialize(T input) => Ctor.Serializer(input);
        }

        public PageDataExtractor? Documentation { get; init; }
        public Type PageType { get; init; }
        /// <summary>
        /// Number of bytes one item takes; the deserializers compare it against the input and skip
        /// this many bytes.
        /// </summary>
        public int ItemLength { get; init; } = 1;
        /// <summary>
        /// Unless set, every call returns the same shared ByteField.Empty object rather than a new
        /// one.
        /// </summary>
        public Func<ByteField> CreateNew { get; init; } = () => ByteField.Empty;
        public Action<ByteArray, ByteField> Setter { get; init; } = (input, p) => { return; };
        public Func<ByteField, ByteArray> Serializer { get; init; } = (page) => new ByteArray();

    }

    public static class ByteFieldCtorExtension
    {
        public static ByteField Set<TByteField>(this ByteFieldCtor self, ByteArray data) where TByteField : ByteField
        {
            // The `as` cast gives null when the created object is not a TByteField, and the
            // declared return type stays ByteField.
            return self.Set(data) as TByteField;
        }

        public static ByteField Set(this ByteFieldCtor self, ByteArray data)
        {
            var result = self.CreateNew();
            self.Setter(data, result);
            return result;
        }
    }
}
