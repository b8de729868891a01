/*
 * Reads the placement summary of a linker map file into placed items, each with a section name,
 * type, kind, hex address, size and source. AnaylzeSections then groups those items into sections,
 * working out each section's address range, its allocated items sorted by address and the gaps
 * between them. Parser skips to the placement table, follows section header lines and tags each
 * item row with the section currently in force. A second parser, MapFileParser, reads the "Output
 * File" entry and the symbol list of a map file into a MapFile.File and splits the symbols with
 * MapFile.SetSymbols.
 */
using System.Diagnostics;

using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

using static NorleRo.Parsers.Languages.Other.MapFile;

namespace NorleRo.Parsers.Languages.Other
{
    public sealed class MapFilePlacement : IFileAnaylzer<MapFilePlacement.Item[]>
    {

        //Anaylzer
        public static bool TryParseSections(FilePath file, out Section[] result)
        {
            // On a failed read, result is null rather than an empty array.
            if (TryRead(file, out var items))
            {
                result = AnaylzeSections(items);
                return true;
            }
            else
            {
                result = null;
                return false;
            }
        }
        public static bool TryRead(FilePath file, out Item[] result)
        {
            return new Parser().TryOpen(file, out result);
        }
        /// <summary>
        /// Items are grouped by section name; for each group, the lowest address and the highest
        /// end give the section's range, and walking the items in address order records every
        /// allocated item and every gap.
        /// </summary>
        public static Section[] AnaylzeSections(Item[] items)
        {
           var sections = items.GroupBy(i => i.Section);
            
            List<Section> result = new();
            // Every group whose name starts with "absolute section", ignoring case, is merged
            // below into one section called "No Init"; the other names lose their quote marks.
            var absolute = sections.SplitOnPredicate(s => s.Key.StartsWith("absolute section", StringComparison.CurrentCultureIgnoreCase), out var groups);
            var values = groups.Select(n => (n.Key.Replace("\"", ""), n.Select(i => i))).ToList();
            values.Add(("No Init", absolute.Flatten()));

            foreach ((string Name, IEnumerable<Item> value) in values)
            {
                // Only the "No Init" entry can be empty, when there are no absolute sections;
                // skipping it keeps Min and Max from running on an empty sequence.
                if (value.Empty())
                    continue;


                int minAdress = value.Min(s => s.Adress);
                // Size spans from the lowest start to the highest end: items at 0x100 size 0x10
                // and 0x120 size 0x8 give Adress 0x100 and Size 0x28.
                int maxAdress = value.Max(s => s.Adress + s.Size);
                Section section = new Section()
                {
                    Name = Name,
                    Adress = minAdress,
                    Size = maxAdress - minAdress,
                };

                // Sorting by address puts each item after its predecessor, so a gap is found by
                // comparing one item's end with the next start.
                List<Item> allocated = value.SortedList((a, b) => a.Adress.CompareTo(b.Adress));
                var previous = allocated[0];
                foreach (Item s in allocated.Skip(1))
                {
                    section.Allocated.Add(previous);
                    var end = previous.Adress + previous.Size;
                    // An item that touches or overlaps the previous one leaves no gap.
                    if (end < s.Adress)
                    {
                        // The gap start is end while its size is s.Adress - end; for end 0x110
                        // and next start 0x120 this gives start 0x110 and size 0x10.
                        section.Empty.Add(new _empty(end, s.Adress - end));
                    }
                    previous = s;
                }
                // The loop adds each item only when moving past it, so the last one is added here.
                section.Allocated.Add(previous);
                section.Allocated.Sort((a,b) => a.Adress.CompareTo(b.Adress));

                result.Add(section);
            }
            
            return result.ToArray();
        }

        [DebuggerDisplay("{Section} {Adress} {Size}")]
        public class Item : IMapAdress
        {
            public string Section;

            public string Type;

            public string Kind;
            public int Adress { get; set; }
            public int Size { get; set; }
            
            public string Source;
        }
        [DebuggerDisplay("{Name} [{debug}]")]
        public class Section : Named, IMapAdress
        {
            public int Adress { get; set; }
            public int Size { get; set; }
            /// <summary>
            /// Shown in the debugger as a hex range; Adress 0x100 with Size 0x28 reads "0x00000100
            /// - 0x00000128".
            /// </summary>
            private string debug => $"0x{this.Adress:X8} - 0x{this.Adress+this.Size:X8}";

            public List<Item> Allocated = new List<Item>();
            public List<IMapAdress> Empty = new();
        }

        /// <summary>
        /// A gap between allocated items inside a section.
        /// </summary>
        record _empty(int Adress, int Size) : IMapAdress;


        public class Parser : FileConsumer<Item[]>
        {
            static SectionParser section = new SectionParser();
            static ItemParser item = new ItemParser();
            protected override IEnumerable<string> Enumerate(IEnumerable<string> input)
            {
                foreach (string line in input)
                {
                    // Lines are trimmed first, so leading spaces before a '#' or '*' mark do not
                    // stop it being stripped; blank lines are dropped.
                    var trim = line.Trim();
                    if (trim == "" || trim is null)
                        continue;
                    yield return trim.TrimStart('#').TrimStart('*').Trim();
                }
            }
            protected override bool TryConsume(ITextEnumerator input, out Item[] match)
            {
                // These scans stop at the end of input; a file without "Placement Summary", a
                // "Section" header or an "init table" line is not read past its end.
                while (input.Any() && !input.CurrentLine.Contains("Placement Summary", StringComparison.CurrentCultureIgnoreCase))
                    input = input.ConsumeLine();

                // After the summary heading, lines are skipped up to the "Section" header row;
                // reaching the end here fails the read.
                while (input.Any() && !input.CurrentLine.StartsWith("Section", StringComparison.CurrentCultureIgnoreCase))
                    input = input.ConsumeLine();
                if (!input.Any())
                {
                    match = null;
                    return false;
                }
                // The header row is consumed before the line below.
                input = input.ConsumeLine();

                //at lines
                input = input.ConsumeLine();


                List<Item> result = new();
                // Items met before any section header get the empty string as their section.
                Optional<string> section = new("");
                // Rows are read until a line starts with "init table"; a table with no items still
                // returns true with an empty array.
                while (input.Any() && !input.CurrentLine.StartsWith("init table", StringComparison.CurrentCultureIgnoreCase))
                {

                    // A section header is tried first, so a line that fits both parsers is taken
                    // as a header.
                    if (Parser.section.TryConsume(input, out var currentSection, out input))
                        section.Value = currentSection;
                    else if(item.TryConsume(input,out var placed, out input))
                    {
                        placed.Section = section.Value;
                        result.Add(placed);
                    }
                    else
                        input = input.ConsumeLine();

                }

                match = result.ToArray();
                return true;
            }

            class SectionParser : LineConsumer<string>
            {
                /// <summary>
                /// A header is either two tokens with the first ending in ':', giving that token
                /// without the colon ("A1: x" gives "A1"), or any line with a comma, giving every
                /// token but the last joined by spaces ("X Y, Z" gives "X Y,").
                /// </summary>
                public override bool TryConsume(string line, out string match)
                {
                    match = string.Empty;

                    var split = line.Split(" ", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    match = "";
                    if (split.Length == 2 && split[0].EndsWith(':'))
                        match = split[0].TrimEnd(":").Trim();
                    else if (line.Contains(','))
                        match = string.Join(" ", split.SkipLast(1));
                    else
                        return false;
                    return true;
                }
            }
            class ItemParser : LineConsumer<Item>
            {
                /// <summary>
                /// A row needs at least five tokens: a type, a kind, then address, size and source,
                /// with the data start shifted when the type or kind spans two words.
                /// </summary>
                public override bool TryConsume(string line, out Item match)
                {
                    match = null;
                    var split = line.Split(" ", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    if (split.Length < 5)
                        return false;

                    string type = split[0];
                    string kind = split[1];

                    int dataStart = 2;
                    switch (type)
                    {
                        // An "Initializer" row takes its kind from the third token; "Initializer
                        // bytes ro code 0x20 0x8 a.o" moves the data start to 3 here and to 4
                        // below.
                        case "Initializer":
                            type = "Initializer Bytes";
                            kind = split[2];
                            dataStart++;
                            break;
                        default:
                            break;
                    }
                    switch (kind)
                    {
                        // A kind of "ro" takes one more token, so "A ro code 0x10 0x4 a.o" reads
                        // address "0x10", size "0x4" and source "a.o".
                        case "ro":
                            kind = "ro code";
                            dataStart++;
                            break;
                    }


                    // A shifted row may have too few tokens; such a row is rejected before reading.
                    if (split.Length < dataStart + 3)
                        return false;
                    Func<int, string> read = (int index) => split[dataStart + index];
                    var sAdress = read(0);
                    var sSize = read(1);
                    var source = read(2);

                    // Both address and size tokens must start with "0x", or the row is rejected.
                    if (!sAdress.StartsWith("0x") || !sSize.StartsWith("0x"))
                        return false;

                    // When the source token has no ".o", all tokens from that point on are joined
                    // with spaces to form the source.
                    if (!source.Contains(".o"))
                        source = string.Join(" ", split.Skip(dataStart + 2));

                    match = new Item()
                    {
                        Type = type,
                        Kind = kind,
                        Adress = int.Parse(sAdress.Replace("'",string.Empty).TrimStart("0x"), System.Globalization.NumberStyles.HexNumber),
                        Size = int.Parse(sSize.Replace("'", string.Empty).TrimStart("0x"), System.Globalization.NumberStyles.HexNumber),
                        Source = source,
                    };

                    return true;
                }
            }
        }

        /// <summary>
        /// Reads the output file name and the symbol list of a map file into a MapFile.File, then
        /// splits the symbols into Symbols and Virtual with MapFile.SetSymbols.
        /// </summary>
        public class MapFileParser : FileConsumer<MapFile.File>
        {
            static entryListSkip entryList = new entryListSkip();
            static SymbolParser symbolParser = new SymbolParser();

            protected override IEnumerable<string> Enumerate(IEnumerable<string> input)
            {
                foreach (string line in input)
                    yield return line.TrimStart('#').TrimStart('*').Trim();
            }
            public override bool IsValid(FilePath file)
               => file.GetExtension() == ".map";
            /// <summary>
            /// Path is filled in only after a successful open.
            /// </summary>
            public override bool TryOpen(FilePath file, out MapFile.File output)
            {
                var opened = base.TryOpen(file, out output);
                if (opened)
                    output.Path = file;

                return opened;
            }
            protected override bool TryConsume(ITextEnumerator input, out MapFile.File match)
            {
                match = new MapFile.File();
                // Lines are skipped until one starts with "Output File"; if none does, the loop
                // reaches the end and the read fails.
                for (; input.Any(); input = input.ConsumeLine())
                {
                    if (!input.CurrentLine.StartsWith("Output File", StringComparison.CurrentCultureIgnoreCase))
                        continue;

                    // The name is taken from after '=' when non-empty, else from the next line.
                    if (input.TrySplitAssignment("=", out var _, out var value) && value != "")
                        match.OutputFile = value;
                    else
                    {
                        input = input.ConsumeLine();
                        match.OutputFile = input.CurrentLine;
                    }

                    // The entry list header must follow, or the read fails; otherwise the input
                    // stands at the first symbol row.
                    if (!entryList.TryFind(input, out input))
                        return false;
                    break;
                }

                if (!input.Any())
                    return false;

                // The read fails when no symbol row parses.
                if (!symbolParser.TryConsume(input, out var found, out input))
                    return false;

                MapFile.SetSymbols(ref match, found);
                return true;
            }

            class SymbolParser : TextConsumer<MapFile.Symbol[]>
            {
                public override bool TryConsume(ITextEnumerator input, out MapFile.Symbol[] match, out ITextEnumerator remainder)
                {
                    List<MapFile.Symbol> found = [];

                    var lines = input.GetRemainder();
                    // The remainder returned is the input as given, not moved past the rows read.
                    remainder = input;

                    Optional<MapFile.Symbol> pending = new();
                    for (; lines.Any(); lines = lines.ConsumeLine())
                    {
                        var parts = lines.CurrentLine.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        // A lone token starts a pending symbol name, replacing any unfinished one.
                        if (parts.Length == 1)
                        {
                            pending.Value = new MapFile.Symbol() { Name = parts[0] };
                            continue;
                        }

                        if (pending.HasValue)
                        {
                            // Only a six-token line completes a pending name; other counts drop
                            // it, and a failed set leaves it pending.
                            if (parts.Length != 6)
                                pending.Clear();
                            else if (set(pending.Value, parts))
                            {
                                found.Add(pending.Value);
                                pending.Clear();
                            }
                            continue;
                        }

                        // With nothing pending, a seven-token row holds the name first and the six
                        // value tokens after it.
                        if (parts.Length == 7)
                        {
                            var single = new MapFile.Symbol() { Name = parts[0] };
                            if (set(single, parts.Skip(1).ToArray()))
                                found.Add(single);
                        }
                    }

                    match = found.ToArray();
                    return match.Any();
                }
                private bool set(MapFile.Symbol symbol, string[] values)
                {
                    // Indexes 0 to 4 are read, so fewer than five value tokens are refused.
                    if (values.Length < 5)
                        return false;
                    if (!int.TryParse(values[1].TrimStart("0x"), System.Globalization.NumberStyles.HexNumber, null, out symbol.Size))
                        return false;
                    // Apostrophes are removed before the hex parse of the address, so
                    // "0x0800'0100" gives 0x08000100.
                    if (!int.TryParse(values[0].Replace("'", "").TrimStart("0x"), System.Globalization.NumberStyles.HexNumber, null, out symbol.Address))
                        return false;

                    // Only "Code" gives a function; every other type word gives a field.
                    symbol.Type = values[2] == "Code" ? MapFile.SymbolType.Function : MapFile.SymbolType.Field;

                    // "Gb" and any unknown token both give Global scope.
                    symbol.Scope = values[3] switch
                    {
                        "Lc" => MapFile.SymbolScope.Local,
                        "Wk" => MapFile.SymbolScope.Weak,
                        _ => MapFile.SymbolScope.Global
                    };

                    symbol.Source = values[4];

                    return true;
                }
            }
            class entryListSkip : PositionFinder
            {
                public override bool TryFind(ITextEnumerator input, out ITextEnumerator position)
                {
                    // The three searches run in order and each starts where the last stopped;
                    // success places the position on the line after the "---" row.
                    bool found = TryFindLine(input, "ENTRY LIST", out input)
                        && TryFindSymbol(input, "Entry", out input)
                        && TryFindSymbol(input, "---", out input);
                    if (!found)
                        return base.TryFind(input, out position);

                    position = input.ConsumeLine();
                    return true;
                }
            }
        }
    }
}
