/*
 * Provides the base type for byte-layout classes, plus static helpers that describe those layouts.
 * Building a ByteFieldCtor is handed to one shared ByteFieldAnalyzer. The two print methods get a
 * field list with byte ranges from one shared ByteFieldPositionAnalyzer and format it as an ASCII
 * table. Print reads the live values of an instance, while PrintTypeDocumentation needs only the
 * Type.
 */
using System;
using System.Linq;
using System.Reflection;
using LanmeDex.Types.Attributes;
using NorleRo;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Interfaces;
using NorleRo.StringFormating;

// ReSharper disable once CheckNamespace
namespace NorleRo.Classes
{
    /// <summary>
    /// Asks trimming tools to keep every member, because the helpers here read fields through
    /// reflection (FieldInfo.GetValue).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.All)]
    public class ByteField : ITypeDocumentation
    {
        private class example : ByteField
        {
            /// <summary>
            /// some documentation
            /// </summary>
            [BytePosition(0, 3)]
            public int Hello;
            [ByteCount(15, Endian.Little)]
            public string HelloString;

            [BytePosition(0, 1)]
            public int WillCrash;

            [ByteCount(1, Endian.Little)]
            public byte exampleA;
        }

        /// <summary>
        /// The shared instance that ByteFieldCtor.CreateNew returns by default.
        /// </summary>
        public static ByteField Empty { get; } = new ByteField();
        private static ByteFieldAnalyzer analyzer = new ByteFieldAnalyzer();

        /// <summary>
        /// Every call goes to the one static analyzer, and the result arrives wrapped in a
        /// Validation rather than being thrown.
        /// </summary>
        public static Validation<ByteFieldCtor> CreateConstructor(Type byteField) => analyzer.CreateConstructor(byteField);
        public static Validation<ByteFieldCtor> CreateConstructor<TByteField>() where TByteField : ByteField => CreateConstructor(typeof(TByteField));

        public static string Print(ByteField field)
        {
            // Byte values print as two hex digits and short values as four, so 10 becomes "0x0A"
            // or "0x000A"; every other type uses its default string form.
            Func<FieldInfo, string> print = (info) =>
            {
                if (info.FieldType == typeof(byte))
                    return $"0x{info.GetValue(field):X2}";
                else if (info.FieldType == typeof(short))
                    return $"0x{info.GetValue(field):X4}";
                else
                    return $"{info.GetValue(field)}";
            };

            var positions = PositionAnalyzer.GetBytePositions(field.GetType());

            // Builds one row per position, in the analyzer's order; the range is inclusive, so
            // Start 4 with Count 2 shows "[4 - 5]".
            return new ASCII_Table(["Name", "Position", "Value"], positions.Select(p =>
                new[] {
                p.Info.Name,
                $"[{p.Start} - {p.Start + p.Count - 1}]",
                print(p.Info)
                })).GenerateTable();

        }

        private static readonly ByteFieldPositionAnalyzer PositionAnalyzer = new ByteFieldPositionAnalyzer();
        /// <summary>
        /// Works from the Type alone, without an instance, so it lists each field's endianness and
        /// type name instead of a value.
        /// </summary>
        public static string PrintTypeDocumentation(Type generic)
        {
           
        var positions = PositionAnalyzer.GetBytePositions(generic);
            return new ASCII_Table(
                ["Field", "Position", "Endian", "Type"],

                positions.Select(p => new[] {
                p.Info.Name,
                $"[{p.Start} - {p.Start + p.Count - 1}]",
                $"{p.Endian}",
                $"{p.Info.FieldType.Name}"
                })
                        ).GenerateTable();

        }
    }
}
