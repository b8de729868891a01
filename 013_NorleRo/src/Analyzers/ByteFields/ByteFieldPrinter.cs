/*
 * Renders a byte-field class's member layout as an ASCII table with one row per analyzed position,
 * optionally prefixed by a line naming the class.
 */
using System;
using System.Linq;
using NorleRo.Classes;
using NorleRo.StringFormating;

namespace NorleRo.Analyzers.ByteFields
{
    public class ByteFieldPrinter
    {
        private static readonly ByteFieldPositionAnalyzer PositionAnalyzer = new();

        public static string PrintFieldTable<TByteField>(bool printClassReferences = false) where TByteField : ByteField
        {
            var positions = PositionAnalyzer.GetBytePositions(typeof(TByteField));

            var header = new string[] { "Field", "Position", "Endian", "Type" };

            var rows = positions.Select(p => new string[] {
                p.Info.Name,
                $"[{p.Start} - {p.Start + p.Count - 1}]",
                $"{p.Endian}",
                $"{p.Info.FieldType.Name}"
            });

            var asString = "";

            if(printClassReferences)
            {
                // This header line ends with a newline so the table starts on a line of its own.
                asString += $"(References class: {typeof(TByteField).FullName})\n";
            }

            asString += new ASCII_Table(header, rows).GenerateTable();

            return asString;
        }
    }
}
