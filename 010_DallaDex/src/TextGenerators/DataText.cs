/*
 * Turns device data into readable text. Page data is cut into slices and passed to an extractor
 * that yields PageDataInfo. The nested Raw generators format pages either as hex dumps with entry
 * byte ranges or as field tables. The private enumerate helper walks a ByteArray with a
 * ByteArrayEnumerator, taking PageSize slices for page args or the whole array for sample args,
 * optionally capped by a count. PageAndEntries and Fields take a page number by ref and advance it
 * as they print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DallaDex.Classes;
using LanmeDex.Data;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Linq;
using NorleRo.StringFormating;

namespace DallaDex.TextGenerators
{
    public static class DataText
    {
        private static ByteFieldAnalyzer byteField = new ByteFieldAnalyzer();
        private static PageAlignmentAnalyzer alignmentAnalyzer = new PageAlignmentAnalyzer();


        /// <summary>
        /// Extractor is called on each byte slice to produce PageDataInfo, and Alignment supplies
        /// the page size; the sample variant also selects a page's sample bytes.
        /// </summary>
        private record _args(PageDataExtractor Extractor, IPageAlignment Alignment);
        private record _sampleArgs : _args
        {
            public _sampleArgs(PageDataExtractor Extractor, IPageAlignment Alignment) : base(Extractor, Alignment)
            {
            }

            public Func<PageDataInfo, ByteArray> GetSampleArray { get; init; }
        }


        /// <summary>
        /// Builds a new PageAlignment without reading the data.
        /// </summary>
        static private IPageAlignment getAlignment(DRANOVEXDeviceData data)
        {
            return new PageAlignment();
        }

        static private IEnumerable<PageDataInfo> EnumeratePageInfo(DRANOVEXDeviceData data, int count = 0)
        {
            return enumerate(data.Data, GetPageArgs(data), count);
        }
        static private IEnumerable<PageDataInfo> EnumerateSamples(_sampleArgs args, PageDataInfo page, int sampleCount = 0)
        {
            return enumerate(args.GetSampleArray(page), args, sampleCount);
        }

        static private _sampleArgs GetSampleArgs(DRANOVEXDeviceData data)
        {
            return null;
        }

        static private _args GetPageArgs(DRANOVEXDeviceData data)
        {
            return null;
        }

        static private IEnumerable<PageDataInfo> enumerate(ByteArray data, _args args, int count = 0)
        {
            var enumerator = new ByteArrayEnumerator(data);
            // A count of zero or less means no limit. Otherwise the lambda captures count, so it
            // sees the decrement in the loop: count 2 yields at most two items.
            NorleRo.Predicate canTake = count <= 0 ? () => true : () => count > 0;
            // Sample args take the whole array as one slice; page args step by PageSize, e.g.
            // 256-byte slices for a PageSize of 256.
            int size = args is _sampleArgs ? data.Length : args.Alignment.PageSize;

            ByteArray slice = default;
            // Being an iterator, this takes slices only as the caller pulls items, and stops at
            // the limit or when TryTake cannot supply a slice of that size.
            while (canTake() && enumerator.TryTake(size, out slice))
            {
                count--;
                yield return args.Extractor(slice);
            }
        }

        static public class Raw
        {
            static private string ByteString(ByteArray arr)
            {
                // Two uppercase hex digits per byte, space separated: {0x0A, 0xFF} gives "0A FF".
                return string.Join(" ", arr.Select(b => b.ToString("X2")));
            }

            public class PageAndEntries : DataTextGeneratorBase
            {
                override protected string generateDataContent(DRANOVEXDeviceData input)
                {
                    return "";
                }

                private string alignmentInfo(IPageAlignment alignment)
                {
                    // Banner describing the layout from the alignment's page, block and entry
                    // sizes.
                    return MultiLineText.Create(
                                "",
                                "------------------------------------------------------------------------------------",
                                $"Data is aligned in {alignment.MinAmountPages} Page sectors ({alignment.BlockSize} x {alignment.PageSize}-Byte blocks)",
                                $"Each block contains {alignment.SampleSetCount} data entries of {alignment.DataSize} bytes",
                                "------------------------------------------------------------------------------------",
                                "");
                }

                private string sectorInfo(PageDataInfo info, IPageAlignment alignment, ref int pageNo)
                {
                    // Prints the current number, then advances the caller's counter through ref so
                    // the next page gets the next number.
                    string text = $"Page {pageNo++}:\n";

                    // Pages with samples print their header and samples and return early; the
                    // entry listing below applies only to pages without samples.
                    if (info.HasSamples())
                    {
                        (var header, var samples) = info.SplitHeaderAndSamples();

                        text += "Header:  \t" + ByteString(header) + "\n";
                        text += "Samples: \n" + ByteString(samples) + "\n";
                        return text;
                    }
                    else
                        text += ByteString(info.Data) + "\n\n";

                    text += "Data Entries: \n\t";

                    // Each entry becomes one flat ByteArray by joining its members' slices in
                    // order.
                    var flatEntries = info.Entries.Select(e => e.Members.Select(m => m.Slice).FlattenArray());

                    int entry = 1;
                    // Pads single-digit entry numbers: 7 gives "07", 12 gives "12".
                    Func<int, string> entryText = no => no < 10 ? "0" + no : "" + no;


                    int entryIndex = 0;

                    Func<ByteArray, string> selector = arr => {
                        // Both entry and entryIndex are captured and advanced once per entry. The
                        // start is read before DataSize is added, so with DataSize 8 the ranges
                        // read [0 - 7], [8 - 15], and so on.
                        return $"{entryText(entry++)}: {ByteString(arr)} [{entryIndex} - {(entryIndex += alignment.DataSize) - 1}]";
                    };

                    text += string.Join("\n\t", flatEntries.Select(selector)) + "\n";

                    // Leftover bytes in Remainder are printed on their own line after the entries.
                    if (info.Remainder.Length > 0)
                    {
                        text += "\tRemainder: " + ByteString(info.Remainder);
                    }

                    return text;
                }

            }

            public class Fields : DataTextGeneratorBase
            {
                override protected string generateDataContent(DRANOVEXDeviceData input)
                {
                    return "";
                }

                public string Generate(PageDataInfo info, ref int pageNo)
                {
                    string text = $"[PAGE {pageNo++}]\n\n";

                    // A page with a single entry is printed without its Data line; First() throws
                    // if Entries is empty.
                    if (info.Entries.Count > 1)
                    {
                        int shown = 0;

                        // Fewer than 20 entries shows up to 3, otherwise up to 10; with 25
                        // entries, 10 are shown and 15 reported as skipped.
                        int max = info.Entries.Count < 20 ? 3 : 10;
                        foreach (var e in info.Entries.TakeMax(max))
                        {
                            text += $"{e.Data} \n\n";
                            text += generateEntryText(e) + "\n";
                            shown++;
                        }

                        if (shown < info.Entries.Count)
                            text += $"\n- - - Skiping {info.Entries.Count - shown} Entries from page {pageNo} - - - \n";
                    }
                    else
                        text += generateEntryText(info.Entries.First()) + "\n";

                    pageNo++;

                    return text;
                }

                private string generateEntryText(DataInfo dataInfo)
                {
                    // A field's width is EndByte - StartByte. Over 5 moves it out of the table;
                    // over 20 reduces it to a truncated hex preview.
                    Predicate<DataInfo.member> largerThan5 = f => f.EndByte - f.StartByte > 5;
                    Predicate<DataInfo.member> largerThan20 = f => f.EndByte - f.StartByte > 20;

                    // Fields of width 5 or less go into the ASCII table, and wider ones are listed
                    // after it.
                    dataInfo.Members.SplitOnPredicate(largerThan5, out var largerFields, out var smallFields);

                    var text = generateEntryMembers(smallFields) + "\n";

                    if (largerFields.Any())
                    {
                        largerFields.SplitOnPredicate(largerThan20, out var largestFields, out var midsizeFields);
                        text += string.Join("\n", midsizeFields.Select(e => $"{e.Name} : {e.Slice}")) + "\n";

                        if (largestFields.Any())
                            text += string.Join("\n", largestFields.Select(e => $"{e.Name} : {e.Length()} Bytes -> {ByteString(e.Slice.Slice(0, 20))} ... "));
                    }

                    return text + "\n";
                }

                private string generateEntryMembers(IEnumerable<DataInfo.member> members)
                {
                    // One row per member: name, [start - end] byte range, slice and decoded value.
                    // The table's own row numbers are turned off.
                    var table = new ASCII_Table(new List<string>() { "Field", "Position", "Slice", "Value" }, members.Select(f => new List<string>() { f.Name, $"[{f.StartByte} - {f.EndByte}]", $"{f.Slice}", $"{f.Value}" }));
                    table.ShowRowNumber = false;

                    return table.GenerateTable();
                }
            }

            public class Samples : DataTextGeneratorBase
            {
                override protected string generateDataContent(DRANOVEXDeviceData input)
                {
                    return "";
                }
            }
        }
    }
}
