/*
 * Reads a linker map file into its output file name and a split list of symbols. TryRead hands the
 * path to a shared MapFileParser, which strips each line of leading '#' and '*' marks, finds the
 * "Output File" entry, skips past the entry list header and then parses symbol rows. SetSymbols
 * then sorts the parsed symbols: weak ones and those sharing an address with another go to
 * Virtual, and the rest are filtered into Symbols. The parsers are held in static fields, so one
 * instance of each serves every call.
 */
using System.Diagnostics;
using System.Globalization;

using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace NorleRo.Parsers.Languages.Other
{
    public class MapFile : IFileAnaylzer<MapFile.File>
    {

        private static MapFileParser parser = new MapFileParser();

        [DebuggerDisplay("{Name} [{Size}]")]
        public class Symbol : Named, IEntry, IHasID
        {
            public int Address;
            public int Size;

            public SymbolType Type;
            public SymbolScope Scope;
            public string Source;

            /// <summary>
            /// The address doubles as the identity, so two symbols at one address share an ID;
            /// SetSymbols moves such pairs into Virtual.
            /// </summary>
            public int ID => this.Address;
        }
        public enum SymbolType
        {
            Function,
            Field,
        }
        public enum SymbolScope
        {
            Global,
            Local,
            Weak,
        }
        public class File
        {
            public FilePath Path;

            public string OutputFile;

            public Symbol[] Symbols = [];
            public Symbol[] Virtual = [];
        }


        public static void SetSymbols(ref File file, IEnumerable<Symbol> linkerEntries)
        {
            // weak is what SplitOnPredicate returns for the Weak-scope test, and left is its out
            // sequence of the other entries.
            var weak = linkerEntries.SplitOnPredicate(l => l.Scope == SymbolScope.Weak , out var left).ToList();
            // Non-weak symbols are grouped by address, and every member of a group larger than one
            // is kept; two symbols both at 0x100 both land here.
            var duplicates = left.GroupBy(s => s.Address).Where(c => c.Count() > 1).Flatten();
            // Distinct means a symbol is listed once in Virtual.
            file.Virtual = weak.Concat(duplicates).Distinct().ToArray();
            // Symbols is built from the full input run through Filter with the Virtual selection,
            // so it is computed only after Virtual is set.
            file.Symbols = linkerEntries.Filter(file.Virtual.AsSelection()).ToArray();
        }

        public static bool TryRead(FilePath file, out File result)
            => parser.TryOpen(file, out result);

        public class MapFileParser : FileConsumer<File>
        {
            static entryListSkip entryList = new entryListSkip();
            static SymbolParser symbolParser = new SymbolParser();
            
            /// <summary>
            /// TrimStart('#') runs before any whitespace trim, so only a mark at the very first
            /// character is stripped; "  #x" comes out as "#x".
            /// </summary>
            protected override IEnumerable<string> Enumerate(IEnumerable<string> input)
            {
                foreach (string line in input)
                    yield return line.TrimStart('#').TrimStart('*').Trim();
            }
            public override bool IsValid(FilePath file)
               => file.GetExtension() == ".map";
            /// <summary>
            /// Path is set only when the base open succeeds, since output is not used on failure.
            /// </summary>
            public override bool TryOpen(FilePath file, out File output)
            {
                var result = base.TryOpen(file, out output);
                if(result)
                    output.Path = file;

                return result;
            }
            protected override bool TryConsume(ITextEnumerator input, out File match)
            {
                match = new File();
                while (input.Any())
                {
                    // Lines are skipped until one starts with "Output File", ignoring case; if
                    // none exists, the loop runs off the end and the check below returns false.
                    if (input.CurrentLine.StartsWith("Output File", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The name is the text after '=' when that is non-empty; otherwise it is
                        // taken from the following line.
                        if (input.TrySplitAssignment("=", out var _, out var outputFile) && outputFile != "")
                        {
                            match.OutputFile = outputFile;
                            
                       }
                        else
                        {
                            input = input.ConsumeLine();
                            match.OutputFile = input.CurrentLine;
                        }

                        // After the name, the entry list header must be found or the whole read
                        // fails; on success the loop ends with input placed at the first symbol
                        // row.
                        if (entryList.TryFind(input, out input))
                            break;
                        //entry list fail;
                        return false;
                    }
                    input = input.ConsumeLine();
                }

                if (!input.Any())
                    return false;

                // A read with no parsed symbols fails, since the symbol parser returns false when
                // its list is empty.
                if (symbolParser.TryConsume(input, out var symbols, out input))
                {
                    SetSymbols(ref match, symbols);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Reads symbol rows in two layouts: a name alone on one line followed by a six-token
            /// line, or a seven-token line with the name first. The value tokens are address, size,
            /// type, scope and source, in that order.
            /// </summary>
            class SymbolParser : TextConsumer<Symbol[]>
            {
                public override bool TryConsume(ITextEnumerator input, out Symbol[] match, out ITextEnumerator remainder)
                {
                    List<Symbol> symbols = [];

                    var lines = input.GetRemainder();
                    // The remainder handed back is the input as received, not advanced past the
                    // parsed rows.
                    remainder = input;

                    Optional<Symbol> symbol = new();
                    while(lines.Any())
                    {
                        var split = lines.CurrentLine.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        // A single token opens a pending symbol, replacing any earlier one that
                        // was never completed.
                        if(split.Length == 1)
                            symbol.Value = new Symbol() { Name = split[0] };
                        else if (symbol.HasValue)
                        {
                            // With a pending name, only a six-token line completes it; any other
                            // count drops the name, and a line that fails set keeps it pending.
                            if (split.Length == 6)
                            {
                                if (set(symbol.Value, split))
                                {
                                    symbols.Add(symbol.Value);
                                    symbol.Clear();
                                }
                            }
                            else
                                symbol.Clear();
                        }
                        else if (split.Length == 7)
                        {
                            Symbol local = new Symbol(){Name = split[0] };
                            if (set(local, split.Skip(1).ToArray()))
                                symbols.Add(local);
                        }

                        lines = lines.ConsumeLine();
                    }

                    match = symbols.ToArray();
                    return match.Any();
                }
                private bool set(Symbol symbol, string[] values)
                {
                    // At least five value tokens are needed, since indexes 0 to 4 are read.
                    if (values.Length < 5)
                        return false;
                    // Size is read as hex from token 1; for "0x20" the int is 32.
                    if(!int.TryParse(values[1].TrimStart("0x"),NumberStyles.HexNumber , null, out symbol.Size))
                        return false;
                    // Apostrophes are removed from the address before the hex parse, so
                    // "0x0800'0100" gives 0x08000100.
                    if (!int.TryParse(values[0].Replace("'","").TrimStart("0x"), NumberStyles.HexNumber, null, out symbol.Address))
                        return false;

                    // Only "Code" marks a function; "Data" and any other word give a field.
                    symbol.Type = values[2] switch
                    {
                        "Code" => SymbolType.Function,
                        "Data" => SymbolType.Field,
                        _ => SymbolType.Field,
                    };

                    // Scope tokens outside Gb, Lc and Wk default to Global.
                    symbol.Scope = values[3] switch
                    {
                        "Gb" => SymbolScope.Global,
                        "Lc" => SymbolScope.Local,
                        "Wk" => SymbolScope.Weak,
                        _ => SymbolScope.Global
                    };


                    symbol.Source = values[4];

                    return true;
                }
            }
            class entryListSkip : PositionFinder
            {
                public override bool TryFind(ITextEnumerator input, out ITextEnumerator position)
                {
                    // The three searches must succeed in order, "ENTRY LIST", then "Entry", then
                    // "---"; the position returned is the line after the dashes.
                    if(this.TryFindLine(input, "ENTRY LIST", out input) && TryFindSymbol(input, "Entry", out input) && TryFindSymbol(input, "---", out input))
                    {
                        position = input.ConsumeLine();
                        return true;
                    }
                    // If any of the three searches fails, the result comes from the base finder.
                    return base.TryFind(input, out position);
                }
            }
        }
    }
}
