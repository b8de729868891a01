/*
 * Records describing parsed byte data: a page holds its raw bytes, its entries and any leftover
 * bytes, and each entry holds named member slices with byte ranges. The extensions turn these into
 * text, putting short members in an ASCII table and listing longer members as raw slices or
 * shortened previews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.StringFormating;

namespace NorleRo.Classes
{
    public sealed record PageDataInfo(ByteArray Data, List<DataInfo> Entries)
    {
        /// <summary>
        /// Unlike the positional members, it can be set after construction and defaults to an empty
        /// array.
        /// </summary>
        public ByteArray Remainder { get; set; } = new ByteArray();
    }

    public sealed record DataInfo(ByteArray Data)
    {
        public record member(string Name, ByteArray Slice, object Value, int StartByte, int EndByte) : IHasName
        {
            /// <summary>
            /// Taken from the slice itself, not from StartByte and EndByte.
            /// </summary>
            public int Length() => Slice.Length;
        };

        public  List<DataInfo.member> Members { get; init; } = new List<member>();
    }





    public static class PageDataInfoExtensions
    {
        public static string GenerateValueTable(this PageDataInfo self)
        {

            var result = $"Array is {self.Data}\n";

            foreach (var entry in self.Entries)
            {
                result += $"{entry.Data} \n\n";
                result += entry.GenerateEntryText() + "\n";
            }


            return result;

        }

        public static string GenerateEntryText(this DataInfo dataInfo)
        {
            // Widths are measured as EndByte minus StartByte, with thresholds above 5 and above 20
            // bytes.
            Predicate<DataInfo.member> deep = (f) => f.EndByte - f.StartByte > 5;
            Predicate<DataInfo.member> deeper = (f) => f.EndByte - f.StartByte > 20;

            // The second output list becomes the table; the first is split again by the wider
            // threshold below.
            dataInfo.Members.SplitOnPredicate(deep, out var deeperItems, out var deepItems);

            var result = generateEntryMembers(deepItems) + "\n";

            if (deeperItems.Any())
            {
                // Reuses both variables: this split's second list is printed as full slices, and
                // its first as a length plus a preview.
                deeperItems.SplitOnPredicate(deeper, out deeperItems, out deepItems);
                result += string.Join("\n", deepItems.Select((e) => $"{e.Name} : {e.Slice}")) + "\n";

                if (deeperItems.Any())
                {
                    // Shows only the Slice(0, 20) part followed by an ellipsis, so very long
                    // members stay readable.
                    result += string.Join("\n", deeperItems.Select((e) => $"{e.Name} : {e.Length()} Bytes -> {e.Slice.Slice(0, 20)} ... "));


                }
            }

            return result + "\n";
        }

        private static string generateEntryMembers(IEnumerable<DataInfo.member> members)
        {
            Func<DataInfo.member, List<string>> convert = (f) => new()
            {
                f.Name,
                $"[{f.StartByte} - {f.EndByte}]",
                $"{f.Slice}",
                $"{f.Value}"
            };

            // Row numbers are switched off because each row already names its field and byte
            // range.
            return new ASCII_Table(["Field", "Position", "Slice", "Value"], members.Select(convert))
            {
                ShowRowNumber = false
            }.GenerateTable();
        }
    }
}
