/*
 * Turns a folder of C sources into a Solution model of files, types, includes and symbols. Each .c
 * and .h file, deduplicated by file name, is read by baseConsumer into raw expression and scope
 * items, which TopLevelTokenizer sorts with the matcher classes into includes, defines, types,
 * functions, fields and const declarations. typeIndexer then builds one TypeIndex from every
 * file's types, and that index must exist before fields and functions are converted, since
 * conversion looks their type names up in it. A last pass over all files, run after every file has
 * its symbols, swaps extern fields for references to the file that defines them. The preprocessor
 * and block tokenizers are static and shared by every consumer.
 */
using DebugInterface.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Parsers.C;
using NorleRo.Types;

namespace NorleRo.Parsers.Languages.C
{
    using NorleRo.Linq;
    public partial class SolutionParser : IAnalyzer<FileSystem.Folder, Solution>, IAnalyzer<string[], Solution.Symbol[]>
    {
        /// <summary>
        /// Shared by every baseConsumer instance, so all files are read with the same tokenizer
        /// settings.
        /// </summary>
        static BaseTokenizer.Preprocessor preprocessor = new BaseTokenizer.Preprocessor();
        static BaseTokenizer.PreprocessorMakro makro = new BaseTokenizer.PreprocessorMakro();
        /// <summary>
        /// TrimBody false keeps block bodies as written, so later matchers can still find braces
        /// and a trailing alias after the closing brace.
        /// </summary>
        static BaseTokenizer.Block blocks = new BaseTokenizer.Block() { TrimBody = false };
        /// <summary>
        /// Differs from blocks only by AsStatement and is used only when the next line holds
        /// "typedef".
        /// </summary>
        static BaseTokenizer.Block blockStatement = new BaseTokenizer.Block() { TrimBody = false, AsStatement = true };

        /// <summary>
        /// Splits raw source lines into items: single-line expressions, and scopes that carry their
        /// whole braced source. Preprocessor lines other than #define, #include and
        /// backslash-continued macros produce no item.
        /// </summary>
        class baseConsumer : TextConsumer<List<item>>
        {
            readonly static string[] _H_ = ["_H_", "_H"];
            public baseConsumer(FilePath Origin)
            {
                this.Origin = Origin;
            }

            public FilePath Origin { get; }

            /// <summary>
            /// Loops until the input is used up, and each branch consumes at least one line or a
            /// whole block. It returns true even for empty input, giving an empty list, so callers
            /// never reach their failure branch from this method.
            /// </summary>
            public override bool TryConsume(ITextEnumerator input, out List<item> match, out ITextEnumerator remainder)
            {
                match = [];
                while (input.Any())
                {
                    // Preprocessor lines are tried in order: the ifndef pattern, a continued
                    // macro, a single #define or #include, a conditional block, and otherwise the
                    // line is skipped. Anything consumed by the ifndef or block branch adds no
                    // item.
                    if (input.CurrentLine.StartsWith("#"))
                    {
                        if (preprocessor.TryIFNDEFPattern(input, out var match0, out input))
                        {
                        }
                        else if (input.CurrentLine.EndsWith(@"\")
                            && makro.TryConsume(input, out var mak, out input))
                        {
                            // A macro ending in a backslash is read across its continuation lines
                            // and kept as one expression, so the tokenizer sees it as a single
                            // #define.
                            match.Add(new expression(mak.Source, Origin));
                        }
                        else if (input.CurrentLine.StartsWith("#define") || input.CurrentLine.StartsWith("#include"))
                        {
                            // Only the current line is kept, so a #define here has no
                            // continuation.
                            match.Add(new expression(input.CurrentLine, Origin));
                            input = input.ConsumeLine();
                        }
                        else if (preprocessor.TryConsumeBlock(input, out var block, out input))
                        {

                        }
                        else
                        {
                            input = input.ConsumeLine();
                        }
                    }
                    else
                    {
                        // A line ending in ";" is normally a complete declaration or prototype.
                        if (input.CurrentLine.EndsWith(";"))
                        {
                            // A typedef that opens a brace but does not close it with "};" on the
                            // same line spans several lines, so the whole block is read as a
                            // scope. A one-line form like "typedef struct { int a; } t;" ends in
                            // "};" and stays an expression.
                            if (input.CurrentLine.Contains("{") && !input.CurrentLine.EndsWith("};") &&
                            input.CurrentLine.StartsWith("typedef") && blocks.TryConsume(input, out var block, out input))
                            {
                                match.Add(new scope(block.Expression, Origin, block));
                            }
                            else
                            {
                                // Also reached when the typedef block cannot be consumed, in which
                                // case the single line is kept as an expression.
                                match.Add(new expression(input.CurrentLine, Origin));
                                input = input.ConsumeLine();
                            }
                        }
                        else
                        {
                            // Handles a declaration line whose next line holds "typedef"; it is
                            // read as a block statement and its full source is kept.
                            if (TextEnumeratorQueries_OR.NextLineContains(input, "typedef")
                                && blockStatement.TryConsume(input, out var scop, out input))
                            {
                                match.Add(new scope(scop.Expression, Origin, scop.Source));
                            }
                            else if (isTopLevelCall(input))
                            {
                                // Lines such as "FOO(x)" whose text before the parenthesis is a
                                // single word are dropped before block parsing is tried.
                                input = input.ConsumeLine();
                            }
                            else if (blocks.TryConsume(input, out var Block, out input))
                            {
                                // A block with no expression text takes its first source line
                                // minus a trailing "{", e.g. "int main(void) {" gives "int
                                // main(void) ".
                                var expr = Block.Expression;
                                if (string.IsNullOrWhiteSpace(expr))
                                {
                                    expr = Block.Source[0].TrimEnd("{");
                                }

                                match.Add(new scope(expr, Origin, Block.Source));
                            }
                            else
                            {
                                // A line that is neither a statement nor a block start is skipped,
                                // so the loop always moves forward.
                                input = input.ConsumeLine();
                            }
                        }
                    }
                }
                // The loop only ends once input.Any() is false, so the remainder holds no lines.
                remainder = input;
                return true;
            }

            /// <summary>
            /// True when the text before the first "(" is one word. "init_board(1, 2)" gives
            /// declaration "init_board" and true; "int main(void)" gives "int main", two words, and
            /// false.
            /// </summary>
            bool isTopLevelCall(ITextEnumerator input)
            {
                var matcher = Regex.Match(input.CurrentLine, @"^(?<declaration>[^\(]+)\((?<parameters>[^\)]*)\)");
                if (matcher.Success)
                {
                    if (matcher.Groups["declaration"].Value.SplitTrimmed(" ").Length == 1)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Thrown by the matchers when a line fits none of their shapes. Line holds the offending
        /// text, and Scope is set when the failure came from a multi-line scope.
        /// </summary>
        public class ParseException(string msg, string line) : Exception(msg)
        {
            public string Line { get; } = line;
            public SourceCode Scope;
        }

        /// <summary>
        /// Maps each indexed type name to its model. It is built once by typeIndexer and then read
        /// while fields, arguments and return types are converted.
        /// </summary>
        public class TypeIndex : Dictionary<string, Solution.Type>
        {
            /// <summary>
            /// Links each parsed type record to the name it was indexed under. Records compare by
            /// value, so lookup needs an equal record, Origin included.
            /// </summary>
            internal Dictionary<type, string> renamed = [];
            /// <summary>
            /// Filled by the folder analysis with the files in which each indexed type was
            /// declared.
            /// </summary>
            public BiMap<Solution.Type, Solution.File> Origin { get; } = new();
        }

        public static bool TryAnalyze(FileSystem.Folder root, out Solution solution)
        {
            // Files are filtered to one per file name and tokenized; files whose tokenizing failed
            // come back as parseError and are split off before indexing, so they add no types,
            // symbols or Solution.File entries.
            solution = new Solution(root);

            //Lets grab all c files in folder and keep em tidy
            var solutionFiles = filterUnique(root.IterateFilesRecursivly().WherePredicate(cFile))
                .Select(TokenizeFile).ToArray().SplitOnPredicate(f => f is not parseError, out var failed)
                .ToList();

            //Now we have all Types from all c files, and can now index and clean them up -_-
            var Types =
                typeIndexer.IndexTypes(
                    solutionFiles.Select(f => f.source.SelectType<field>().Select(a => a.TypeName))
                        .Flatten(),
                    solutionFiles.Select(f => f.source.SelectType<type>()).Flatten()
                );
            // The index is built from all files at once, so a field in one file can resolve a
            // struct declared in another header.
            solution.Types = Types;

            //Create Array for simpelity
            //Parse all Symbol in file into Field and Function
            var expfiles = solutionFiles
                .Select(f =>
                {
                    // The extension picks the file model, e.g. "uart.c" becomes an Implementation
                    // and "uart.h" a Header.
                    Solution.File file = ((FilePath)f.path.Path).GetExtension() switch
                    {
                        ".c" => new Solution.File.Implementation(f.path),
                        ".h" => new Solution.File.Header(f.path),
                        _ => new Solution.File(f.path)
                    };

                    return (token: f, file);
                }).ToArray();

            // Keyed by file name so that include identifiers can be matched against the solution's
            // own files.
            var fileNames = expfiles.ToDictionary(f => f.file.Name, f => f.file);


            foreach (var fs in expfiles)
            {
                // Each include identifier is looked up as written. When "uart.h" names a file in
                // the solution it becomes a Reference to that file, otherwise a plain Include of
                // the identifier.
                fs.file.Dependencies = fs.token.source
                    .SelectType<include>().Select(i => fileNames.TryGetValue(i.Identifer, out var internalFile)
                        ? new Solution.Include.Reference(internalFile)
                        : new Solution.Include(i.Identifer))
                    .ToArray();


                // Only fields, defines and functions become symbols. Includes, const declarations
                // and other records fall to the default arm and add nothing.
                var fields = new List<Solution.Symbol>();
                foreach (var item in fs.token.source)
                {
                    switch (item)
                    {
                        case field f:

                            fields.Add(FieldMatcher.Convert(f, Types));

                            break;
                        case define def:

                            fields.Add(ConvertDefine(def));

                            break;

                        // Types add no symbol; they only record this file as an origin of the
                        // indexed type. A type whose indexed name is missing from the index is
                        // skipped.
                        case type t when Types.renamed.TryGetValue(t, out var name) && Types.TryGetValue(name, out var actualType):

                            Types.Origin.Add(actualType, fs.file);
                            break;

                        // The return type comes from the index, or else becomes an Unknown type
                        // that keeps the written name.
                        case function f:

                            var keywords = KeywordArray.Create(f.Keywords);
                            var args = FieldMatcher.ConvertArguments(f.Parameter, Types).ToArray();
                            var returnType = Types.TryGetValue(f.returnType, out var v)
                                ? v
                                : new(f.returnType, Solution.TypeIdentifier.Unknown);

                            // A prototype record, which has no source, gives a Prototype, and any
                            // other function gives an Implementation carrying its body.
                            Solution.Function func = f is function.prototype
                                ? new Solution.Function.Prototype(f.Name, returnType) { Arguments = args, Keywords = keywords }
                                : new Solution.Function.Implementation(f.Name, returnType, f.Source) { Arguments = args, Keywords = keywords };

                            fields.Add(func);

                            break;
                        default:
                            break;
                    }
                }
                // Assigned per file, so every file holds its symbols before the extern pass below
                // reads them.
                fs.file.Symbols = [.. fields];
            }


            // Collects every non-extern field across all files, grouped by name. With exactly two
            // definitions, the one from a file whose name contains "bootloader" loses; otherwise
            // the first one found wins.
            var nonExternal =
                expfiles.SelectMany(
                    @file => @file.file.Symbols.Where(s => s is Solution.Field { Keywords.Extern: false })
                        .Select(f => (Field: f as Solution.Field, Source: @file.file)))
                    .GroupBy(f => f.Field.Name).ToDictionary(f => f.Key, f => f.ToArray() switch
                    {
                        [var a] => a,
                        [var a, var b] when a.Source.Name.Contains("bootloader") => b,
                        [var a, var b] when b.Source.Name.Contains("bootloader") => a,
                        [var a, ..] => a,
                        _ => f.FirstOrDefault()
                    }
                    );

            foreach (var fs in expfiles)
            {
                fs.file.Symbols = fs.file.Symbols.Select(symbol =>
                {
                    // An extern field whose name has a non-extern definition anywhere becomes a
                    // FieldRef to the defining file. An extern with no definition stays as it is.
                    if (symbol is Solution.Field f && f.Keywords.Extern && nonExternal.TryGetValue(f.Name, out var @ref))
                    {
                        symbol = new Solution.Field.FieldRef(f, @ref.Source);
                    }
                    return symbol;
                }).ToArray();
            }

            // Always returns true; per-file failures only drop those files.
            solution.Files = [.. expfiles.Select(f => f.file)];
            return true;
        }

        /// <summary>
        /// Runs the same parse on in-memory lines with an empty origin path. Unlike the folder
        /// analysis, a ParseException raised while tokenizing is not caught and reaches the caller.
        /// </summary>
        public static bool TryAnalyze(string[] input, [MaybeNullWhen(false)] out Solution.Symbol[] output)
        {
            output = [];

            file_ inner = null!;
            // The lines are wrapped in a plain TextEnumerator rather than the CTextEnumerator used
            // for files on disk.
            if (new baseConsumer(@"").TryConsume(new TextEnumerator(input), out var res, out _))
            {
                // The spread runs the lazy tokenizer to completion here, so matcher exceptions
                // surface at this line.
                inner = new("path", [.. TopLevelTokenizer.Tokenize(res)]);
            }
            else
            {
                return false;
            }

            if (inner is parseError)
            {
                output = null;
                return false;
            }

            // The index is built from these lines alone, so types declared elsewhere resolve as
            // Unknown.
            var Types = typeIndexer.IndexTypes(inner.source.SelectType<field>().Select(t => t.TypeName),
            inner.source.SelectType<type>());

            List<Solution.Symbol> fields = [];


            foreach (var item in inner.source)
            {
                switch (item)
                {
                    case field f:
                        fields.Add(FieldMatcher.Convert(f, Types));
                        break;
                    case define def:
                        fields.Add(ConvertDefine(def));
                        break;
                    // Types are indexed above but produce no symbol, and there is no file to
                    // record them against.
                    case type: break;
                    case function f:

                        var keywords = KeywordArray.Create(f.Keywords);
                        var args = FieldMatcher.ConvertArguments(f.Parameter, Types).ToArray();
                        var t = Types.TryGetValue(f.returnType, out var v)
                                   ? v
                                   : new(f.returnType, Solution.TypeIdentifier.Unknown);

                        Solution.Function func = f is function.prototype
                            ? new Solution.Function.Prototype(f.Name, t) { Arguments = args, Keywords = keywords }
                            : new Solution.Function.Implementation(f.Name, t, f.Source) { Arguments = args, Keywords = keywords };
                        fields.Add(func);
                        break;

                    default:
                        break;
                }
            }
            output = [.. fields];
            return true;
        }

        /// <summary>
        /// Turns a #define body, already stripped of "#define", into a function-like macro, a
        /// single-token value or a multi-token expression.
        /// </summary>
        private static Solution.Define ConvertDefine(define define)
        {
            // Text containing "((const " skips the function-like macro check and is read as a
            // value.
            if (!define.Identifer.Contains("((const "))
            {
                // "MAX(a,b) ((a)>(b)?(a):(b))" gives identifier MAX, parameters "a,b" and Value
                // "(a,b) => ((a)>(b)?(a):(b))". Something must follow the closing parenthesis for
                // the match to succeed.
                var functionMatch = Regex.Match(define.Identifer, @"^(?<identifier>\w+)\s*\(\s*(?<parameters>[^\)]*)\s*\)\s*(?<implementation>.+)$");
                if (functionMatch.Success)
                {
                    var argument = functionMatch.Groups["parameters"].Value;
                    var Implementation = functionMatch.Groups["implementation"].Value;
                    return new Solution.Define.Function(functionMatch.Groups["identifier"].Value)
                    {
                        Value = $"({argument}) => {Implementation}",
                        Argument = argument,
                        Expression = Implementation
                    };
                }
            }
            // "LED_PIN 5" gives a plain Define with Value "5"; "MASK 1 << 3" splits into several
            // tokens and gives an ExpressionValue with "1 << 3".
            var valueMatch = Regex.Match(define.Identifer, @"^(?<identifier>\w+)\s+(?<expression>.+)$");

            // When the value pattern fails, e.g. a bare "GUARD" with nothing after it, the text is
            // split on spaces and a lone identifier gets Value "".
            return valueMatch.Success
                ? valueMatch.Groups["expression"].Value.SplitTrimmed(" ") switch
                {
                    [var a] => new Solution.Define(valueMatch.Groups["identifier"].Value) { Value = a },
                    _ => new Solution.Define.ExpressionValue(valueMatch.Groups["identifier"].Value) { Value = valueMatch.Groups["expression"].Value }
                }
                : define.Identifer.SplitTrimmed(" ") switch
                {
                    [var identifier] => new Solution.Define(identifier) { Value = "" },
                    [var identifier, var value] => new Solution.Define(identifier) { Value = value },
                    [var identifier, .. var expression] => new Solution.Define.ExpressionValue(identifier)
                    {
                        Value = string.Join(" ", expression)
                    },
                    _ => new Solution.Define(define.Identifer) { Value = "" }
                };
        }

        /// <summary>
        /// Keeps one path per file name. A name seen once keeps its path, and a name seen several
        /// times keeps one chosen by pickOne, so later lookups by name are not ambiguous.
        /// </summary>
        static IEnumerable<FilePath> filterUnique(IEnumerable<FilePath> solutionFiles)
        {
            return solutionFiles.GroupBy(c => c.FileName(true))
                .SplitOnPredicate(f => f.Count() == 1, out var uniques)
                .Select(f => f.First()).Concat(
                    uniques.Select(pickOne)
                );

            // Sorting longest first and taking the last yields the shortest path, e.g.
            // "inc/uart.h" over "lib/drv/uart.h"; among equal lengths the stable sort leaves the
            // later one last.
            static FilePath pickOne(IEnumerable<FilePath> many) =>
                many.OrderByDescending(f => f.Path.Length).Last();
        }

        /// <summary>
        /// Compares against ".c" and ".h" exactly as written.
        /// </summary>
        private static Predicate<FilePath> cFile = f =>
            f.GetExtension() == ".c" || f.GetExtension() == ".h";


        /// <summary>
        /// Every failure, including ParseException from the lazy TopLevelTokenizer.Tokenize enumeration (forced by the
        /// collection spread), is turned into a parseError so one bad file cannot stop the whole
        /// analysis.
        /// </summary>
        private static file_ TokenizeFile(FilePath path)
        {
            try
            {
                if (new baseConsumer(path).TryConsume(new CTextEnumerator(path.ReadAllLines()), out var tokens, out _))
                {
                    return new(path, [.. TopLevelTokenizer.Tokenize(tokens)]);
                }

                return new parseError(path, new NotImplementedException("This shouldnt happen"));
            }
            catch (Exception e)
            {
                return new parseError(path, e);
            }
        }


        /// <summary>
        /// Records after tokenizing: everything TopLevelTokenizer yields derives from this.
        /// </summary>
        internal record topLevel(FilePath Origin);
        /// <summary>
        /// Records before tokenizing: raw lines and scopes produced by baseConsumer.
        /// </summary>
        internal record item(string Line, FilePath Origin);
        record expression(string Line, FilePath Origin) : item(Line, Origin);
        record include(string Identifer, FilePath Origin) : topLevel(Origin);
        record define(string Identifer, FilePath Origin) : topLevel(Origin);
        /// <summary>
        /// Pairs a path with its tokenized records. parseError is a file_ with no records, so
        /// failed files can travel through the same pipeline until they are split off.
        /// </summary>
        record file_(FilePath path, topLevel[] source);
        record parseError(FilePath path, Exception ex) : file_(path, []);
        /// <summary>
        /// Line is the scope's header text and source its full block, braces included.
        /// </summary>
        record scope(string Line, FilePath Origin, SourceCode source) : item(Line, Origin);
        /// <summary>
        /// Keywords hold the qualifiers before the return type, and Parameter holds the raw
        /// parameter texts split on commas.
        /// </summary>
        record function(string Name, string returnType, SourceCode Source, FilePath Origin) : topLevel(Origin)
        {
            public string[] Keywords = [];
            public string[] Parameter = [];

            /// <summary>
            /// A prototype has no body, so Source is null.
            /// </summary>
            public record prototype(string Name, string returnType, FilePath Ori) : function(Name, returnType, null, Ori);
        }



        /// <summary>
        /// Name may keep a "*" and an array suffix such as "buf[16]" when they were written
        /// attached to the name; Convert reads that suffix back.
        /// </summary>
        record field(string TypeName, string Name, FilePath Origin) : topLevel(Origin)
        {
            public string[] Keywords = [];
            public bool Pointer;
            public string init;

            /// <summary>
            /// Renders e.g. keywords "static", type int and name x as "static int x".
            /// </summary>
            public override string ToString() => string.Join(" ", Keywords) + $" {TypeName} {(Pointer ? "*" : "")}{Name}";

            /// <summary>
            /// Copies the first declarator through the record copy constructor and keeps the
            /// remaining comma-separated declarators in others.
            /// </summary>
            public record multiField(field original, string[] others) : field(original);
        }

        /// <summary>
        /// Parses single declarations into field records, initialised blocks into constDeclaration,
        /// and converts fields into Solution fields resolved through a TypeIndex.
        /// </summary>
        class FieldMatcher : ExpressionMatcher<field>, ScopeMatcher<constDeclaration>
        {
            record arrayMatch(string before, string index)
            {
                /// <summary>
                /// Splits at the first bracket: "buf[16]" gives before "buf" and index "16",
                /// "grid[W][H]" gives "grid" and "W". Empty brackets "[]" do not match.
                /// </summary>
                public static bool Find(string line, [NotNullWhen(true)] out arrayMatch? result)
                {
                    result = null;
                    var match = Regex.Match(line, @"^(?<identifier>.+?)\[\s*(?<value>[^\]]+)\s*\]");

                    if (match.Success)
                    {
                        var identifier = match.Groups["identifier"].Value;
                        var value = match.Groups["value"].Value;
                        result = new(identifier, value);
                        return true;
                    }

                    return false;
                }
            }
             
            /// <summary>
            /// Parameters that are "void" or that the parser rejects are skipped, so "(void)"
            /// yields no arguments and one bad parameter does not drop the others.
            /// </summary>
            public static IEnumerable<Solution.Field> ConvertArguments(IEnumerable<string> input, TypeIndex? types = null)
            {
                foreach (var item in input)
                {
                    field? s = null;
                    try
                    {
                        // TryAnalyze throws rather than returning false for unrecognised shapes,
                        // hence the catch below.
                        if (item.Equals("void") || !TryAnalyze(new expression(item, ""), out s))
                            continue;
                    }
                    catch (ParseException)
                    {
                        continue;
                    }
                    yield return Convert(s!, types);
                }
            }
            static string[] sign = ["signed", "unsigned"];
            /// <summary>
            /// Types missing from the index, or calls without one, give an Unknown type that keeps
            /// the written name.
            /// </summary>
            public static Solution.Field Convert(field input, TypeIndex? types = null)
            {
                var type = types is not null && types.TryGetValue(input.TypeName, out var v)
                                       ? v
                                       : new(input.TypeName, Solution.TypeIdentifier.Unknown);
                // An array suffix picks the model: "buf[0x10]" gives an Array of 16, "buf[16]" an
                // Array of 16, and "buf[LEN]" a DynamicArray keeping "LEN". A prefix "0X" does not
                // match the hex check and ends as a DynamicArray.
                if (input.Name.Contains("[") && arrayMatch.Find(input.Name, out var array))
                {
                    var name = array.before;
                    var index = array.index;

                    if (index.StartsWith("0x") && int.TryParse(index.TrimStart("0x"), NumberStyles.HexNumber, null, out var value))
                    {
                        return new Solution.Field.Array(name, type, value)
                        {
                            IsPointer = input.Pointer,
                            Keywords = KeywordArray.Create(input.Keywords)
                        };
                    }
                    if (int.TryParse(index, out var val))
                    {
                        return new Solution.Field.Array(name, type, val)
                        {
                            IsPointer = input.Pointer,
                            Keywords = KeywordArray.Create(input.Keywords)
                        };
                    }
                    else
                    {
                        return new Solution.Field.DynamicArray(name, type, index)
                        {
                            IsPointer = input.Pointer,
                            Keywords = KeywordArray.Create(input.Keywords)
                        };
                    }
                }

                return new Solution.Field(input.Name, type)
                {
                    IsPointer = input.Pointer,
                    Keywords = KeywordArray.Create(input.Keywords)
                };
            }
            /// <summary>
            /// Reduces one declaration to type, name, keywords, pointer flag and initialiser in
            /// fixed order: strip ";", split off an "@" part, split off extra comma declarators,
            /// strip an array suffix, split off "=", then match the token shape.
            /// </summary>
            public static bool TryAnalyze(expression expr, out field? output)
            {
                output = null;
                var line = expr.Line.TrimEnd(";");
                string? init = null;

                // Only text splitting into exactly two parts around "@" is used; the part after it
                // becomes the initialiser.
                if (line.Contains("@"))
                {
                    if (line.SplitTrimmed("@") is [var access, var converter])
                    {
                        line = access;
                        init = converter;
                    }
                }

                // "int a, b, c" keeps "int a" to parse and carries "b" and "c" on to the
                // multiField wrapper.
                string[]? multiFiled = null;
                string? postfix = null;
                if (line.Contains(","))
                {
                    if (line.SplitTrimmed(",") is [var first, .. var fileds])
                    {
                        line = first;
                        multiFiled = fileds;
                    }
                }
                // The array suffix is only stripped when there are no commas; it is re-attached to
                // the name near the end.
                if (multiFiled is null && line.Contains("["))
                {
                    if (arrayMatch.Find(line, out var matched))
                    {
                        line = matched.before;
                        postfix = matched.index;
                    }
                }

                // Set when "*" appears anywhere in the remaining text, so "int *p" and "int* p"
                // both mark a pointer.
                bool pointer = line.Contains("*");
                var splits = line.SplitTrimmed(" ");

                // "int x = 5" becomes type int, name x, init "5"; every token after the "=" is
                // kept as the value, so "int x = a + b" keeps "a + b".
                if (init == null && splits is not null &&
                    Array.IndexOf(splits, "=") is var l and >= 0)
                {
                    var beforeAssign = splits[..l];

                    var assignedValue = string.Join(" ", splits[(l + 1)..]);
                    splits = beforeAssign;
                    init = assignedValue;
                }

                //ok nice no need for fancy ahh fancy-regex crap, token soup is fine
                if (line.Contains("("))
                {
                    // Exactly three parts around "(" are read as a function pointer: "void
                    // (*cb)(int)" gives type "void" and name "*cb (int)". Other counts fall
                    // through to the token match.
                    if (line.SplitTrimmed("(") is [var type, var ptr, var args])
                    {
                        output = new(type, $"{ptr.TrimEnd(")")} ({args.TrimEnd(")")})", expr.Origin); //function pointer or declared function
                        return true;
                    }
                }

                // "unsigned int x" joins the sign word into type "unsigned int". "static const int
                // x" keeps "static" and "const" as keywords with type int. A single token such as
                // "x" matches nothing.
                output = splits switch
                {
                    [var type, var name] => new(type, name, expr.Origin) { Pointer = pointer },
                    [var s1, var s2, var name] when sign.Contains(s1) => new($"{s1} {s2}", name, expr.Origin) { Pointer = pointer },
                    [.. var keywords, var s1, var s2, var name] when sign.Contains(s1) => new($"{s1} {s2}", name, expr.Origin) { Pointer = pointer, Keywords = keywords },
                    [.. var keywords, var type, var name] => new(type, name, expr.Origin) { Pointer = pointer, Keywords = keywords },
                    _ => null
                };

                // Unrecognised shapes throw rather than return false, so callers catch
                // ParseException or let it propagate.
                if (output is null)
                    throw new ParseException(
                        "Unhandled Declaration",
                        expr.Line
                    );
                if (init != null) output.init = init;
                // Re-attaches the stripped suffix, e.g. "int buf[16]" ends with name "buf[16]" for
                // Convert to read.
                if (postfix != null)
                {
                    output = output with { Name = output.Name + $"[{postfix}]" };
                }

                if (multiFiled is not null)
                {
                    output = new field.multiField(output, multiFiled);
                }

                return true;
            }

            /// <summary>
            /// Reads an initialised block like "const int table[] = { 1, 2 };" as a declaration
            /// plus its item list. Only text up to the first "}" becomes items, so nested braces
            /// are not split.
            /// </summary>
            public static bool TryAnalyze(scope scope, out constDeclaration? output)
            {
                output = null;
                // Lines are joined with spaces so the regex works on one string regardless of how
                // the braces were wrapped.
                var fullSource = string.Join(" ", scope.source.Source);
                var rgx = Regex.Match(fullSource, @"^(?<before>[^{]*)\{(?<inside>.*?)\}(?<after>.*)$");

                if (!rgx.Success) return false;

                var before = rgx.Groups["before"].Value.Trim();
                var inside = rgx.Groups["inside"].Value.Trim();
                var after = rgx.Groups["after"].Value.Trim();

                // The header before "{" goes through the expression parser, which throws for
                // shapes it cannot read. "const int table[] =" gives keywords "const", type int,
                // name "table[]" and an empty initialiser.
                if (!TryAnalyze(new expression(before, scope.Origin), out var s))
                {
                    throw new ParseException("invalid type Declaration ", scope.Line) { Scope = scope.source };
                }
                // Items split on "," and then on "=": "A = 1" gives item A with value 1, "2" gives
                // an item with no value, and anything with more than one "=" keeps the whole text
                // as its name.
                var items = inside.SplitTrimmed(",").Select(s =>
                {
                    return s.SplitTrimmed("=") switch
                    {
                        [var a] => new constDeclaration.item(a),
                        [var a, var b] => new constDeclaration.item(a, b),
                        _ => new constDeclaration.item(s),
                    };
                });

                output = new(s!, items.ToArray(), scope.Origin);
                return true;
            }
        }

        record constDeclaration(field Field, constDeclaration.item[] Items, FilePath ORigin) : topLevel(ORigin)
        {
            public record item(string name, string? value = null);
        }

        /// <summary>
        /// Builds type records from struct, union and enum scopes and from one-line function
        /// pointer typedefs.
        /// </summary>
        class typeMatcher : ScopeMatcher<type>, ExpressionMatcher<type>
        {
            /// <summary>
            /// Only these kinds are accepted, compared without regard to case; other scopes return
            /// false so function and const matching can try them.
            /// </summary>
            static string[] typeDefs = { "struct", "union", "enum" };
            record def(string kind, string remainder);

            /// <summary>
            /// The record's name is the kind word ("struct", "union" or "enum"); the alias or tag
            /// goes into tag, and typeIndexer works out the final name from the body.
            /// </summary>
            public static bool TryAnalyze(scope scope, out type? output)
            {
                output = null;

                // "typedef struct node" gives kind struct and remainder "node"; "struct node"
                // gives the same; a lone "enum" gives an empty remainder.
                var split = scope.Line.TrimEnd("{").SplitTrimmed(" ");
                var description = split switch
                {
                    [var kind] when MatchExtensions.MatchesAny(typeDefs, kind, true, StringComparison.CurrentCultureIgnoreCase)
                        => new def(kind, ""),
                    [var typedef, var vtypeDef, .. var rest]
                    when typedef == "typedef" => new def(vtypeDef, string.Join(" ", rest)),
                    [var td, .. var rest] => new def(td, string.Join(" ", rest)),
                    _ => null
                };
                if (description is null || !MatchExtensions.MatchesAny(typeDefs, description.kind, true, StringComparison.CurrentCultureIgnoreCase))
                    return false;


                // A first source line of exactly three tokens starting "typedef" supplies the tag
                // from its third token, and this wins over the remainder.
                var nullTypeAlias = scope.source.Source[0].SplitTrimmed(" ") switch
                {
                    ["typedef", _, var l] => l,
                    _ => null
                };
                // The body starts at the first "{": from the end of the first line when it ends in
                // "{", from the second line when that starts with "{", otherwise the whole source
                // joined.
                var body = scope.source.Source switch
                {
                    [var line, .. var lines] when line.EndsWith("{") => "{" + string.Join(" ", lines),
                    [_, var next, .. var rest] when next.StartsWith("{") => next + string.Join(" ", rest),
                    _ => string.Join(" ", scope.source.Source)
                };
                output = new(description.kind, body, scope.Origin) { tag = nullTypeAlias ?? (description.remainder == "" ? null : description.remainder) };

                return true;
            }

            /// <summary>
            /// "typedef void (*handler_t)(int code);" gives name handler_t, return "void" and
            /// arguments "int code". Lines without the "(*name)" form return false.
            /// </summary>
            public static bool TryAnalyze(expression input, out type? output)
            {
                // Match: typedef <returnType> (*<typeName>) (<args>)
                string functionPointerPattern = @"typedef\s+(?<return>\w[\w\s\*]*)\s*\(\s*\*\s*(?<name>\w+)\s*\)\s*\((?<args>[^)]*)\)";

                var match = Regex.Match(input.Line, functionPointerPattern);

                if (match.Success)
                {
                    var returnType = match.Groups["return"].Value.Trim();
                    var name = match.Groups["name"].Value.Trim();
                    var args = match.Groups["args"].Value.Trim();

                    // Construct or return a model object representing the function pointer
                    output = new type.functionPointer(name, input.Line, input.Origin)
                    {
                        Return = returnType,
                        Arguments = args
                    };
                    return true;
                }

                output = null;
                return false;
            }
        }

        internal record type(string name, string body, FilePath Origin) : topLevel(Origin)
        {
            public string tag;

            public record functionPointer(string name, string body, FilePath Origin) : type(name, body, Origin)
            {
                public string Return, Arguments;
            }
        }



        /// <summary>
        /// Recognises function headers in both scopes (definitions with bodies) and single lines
        /// (prototypes).
        /// </summary>
        class functionMatcher : ScopeMatcher<function>
        {
            //function generator
            public static bool TryAnalyze(scope scope, out function? output)
            {
                // The scope form reuses the line parser on the header and attaches the whole scope
                // source as the body; the skip flag is not consulted here.
                output = null;

                //Its a scope not an expression in order to greadily gobbel up bodies
                if (TryAnalyze(new(scope.Line, scope.Origin), out var skip, out var prototype))
                {
                    output = new function(prototype.Name, prototype.returnType, scope.source, scope.Origin)
                    {
                        Parameter = prototype.Parameter,
                        Keywords = prototype.Keywords
                    };
                    return true;
                }

                return false;
            }

            /// <summary>
            /// skip is set when the text before "(" is a single word, e.g. a macro call; the method
            /// then returns true with a prototype that has no return type so callers can drop it.
            /// </summary>
            public static bool TryAnalyze(expression input, out bool skip, out function.prototype? output)
            {
                output = null;
                skip = false;
                var line = input.Line.TrimEnd(";");

                // Tried first for headers whose name part holds a parenthesised "*name)" group,
                // e.g. "int (*fp)(int)" gives declaration "int (*fp)" and parameters "int".
                var match = Regex.Match(line,
                    @"^(?<declaration>[\w\s\*]+\(.*\*\w+\))\s*\((?<parameters>[^\)]*)\);?");

                if (!match.Success)
                {
                    // The general form takes everything before the first "(" as the declaration,
                    // e.g. "static int add(int a, int b)" gives "static int add" and "int a, int
                    // b".
                    match = Regex.Match(line, @"^(?<declaration>[^\(]+)\((?<parameters>[^\)]*)\)");
                }

                if (match.Success)
                {
                    var declaration = match.Groups["declaration"].Value.Trim();
                    var parameters = match.Groups["parameters"].Value.Trim();

                    // Arguments stay as raw text; FieldMatcher.ConvertArguments parses them later.
                    var arguments = parameters.SplitTrimmed(",");

                    // An "=" before the parenthesis marks an initialized variable, not a function.
                    if (declaration.Contains("="))
                        return false;

                    // The last two words are type and name and anything before them is keywords,
                    // so "static int add" gives keywords "static", type int and name add.
                    output = declaration.SplitTrimmed(" ") switch
                    {
                        [var type, var name] => new(name, type, input.Origin) { Parameter = arguments },
                        [.. var keywords, var type, var name] => new(name, type, input.Origin) { Parameter = arguments, Keywords = keywords },
                        [var type] => new(type, null, input.Origin),
                        _ => null
                    };
                    // A one-word declaration produced a prototype with a null return type, which
                    // is reported as a match to skip rather than as a function.
                    if (output is not null && output.returnType is null)
                    {
                        skip = true;
                        return true;
                    }

                    if (output is not null)
                        return true;

                    throw new ParseException("Invalid Function", input.Line);
                }

                return false;
            }
        }

        

        /// <summary>
        /// Classifies consumer items into top-level records. Within each item kind the checks run
        /// in a fixed order and the first matcher that accepts wins, so the order decides how
        /// ambiguous lines are read.
        /// </summary>
        class TopLevelTokenizer
        {
            /// <summary>
            /// Lazy: each item is classified only when enumerated, and an unmatched expression or
            /// scope throws ParseException at that point.
            /// </summary>
            public static IEnumerable<topLevel> Tokenize(IEnumerable<item> items)
            {
                foreach (var item in items)
                {
                    switch (item)
                    {
                        // Both quote and angle forms are read, e.g. "#include <stdio.h>" gives
                        // identifier "stdio.h"; a malformed include is dropped.
                        case expression expr when expr.Line.StartsWith("#include"):
                            var match = Regex.Match(expr.Line, @"#include\s*[<""](?<identifier>[^>""]+)["">]");
                            if (match.Success)
                            {
                                yield return new include(match.Groups["identifier"].Value, expr.Origin);
                            }
                            break;
                        // Keeps the text after "#define", trimmed, for ConvertDefine to split.
                        case expression expr when expr.Line.StartsWith("#define"):
                            yield return new define(expr.Line.TrimStart("#define").Trim(), expr.Origin);
                            break;
                        // Preprocessor lines other than #include and #define match no arm and are
                        // dropped by the default case.
                        case expression expr when !expr.Line.StartsWith("#"):
                            {
                                if (expr.Line.StartsWith("typedef") && typeMatcher.TryAnalyze(expr, out var type))
                                {
                                    yield return type;
                                    break;
                                }
                                // Function matching precedes field matching, so "int x = f(1);"
                                // reaches FieldMatcher only because the function parser rejects
                                // declarations containing "=".
                                if (expr.Line.Contains("(") && functionMatcher.TryAnalyze(expr, out var skip, out var function))
                                {
                                    if (!skip) yield return function;
                                    break;
                                }


                                // FieldMatcher throws on shapes it cannot read, so reaching the
                                // throw below means it matched and returned false.
                                if (FieldMatcher.TryAnalyze(expr, out var field))
                                {
                                    yield return field;
                                    break;
                                }

                                throw new ParseException("Umatched Expression", expr.Line);
                            }

                        // A scope is tried as an initialised declaration, then as a
                        // struct/union/enum, then as a function; a scope none of them accepts
                        // throws.
                        case scope scope:
                            {
                                // Only headers containing "=" are tried as const declarations, so
                                // a plain struct body never reaches that parser.
                                if (scope.Line.Contains("=") && FieldMatcher.TryAnalyze(scope, out var decl))
                                {
                                    yield return decl;
                                    break;
                                }
                                if (typeMatcher.TryAnalyze(scope, out var typeScope))
                                {
                                    yield return typeScope;
                                    break;
                                }

                                if (functionMatcher.TryAnalyze(scope, out var funcionScope))
                                {
                                    yield return funcionScope;
                                    break;
                                }

                                throw new ParseException("Umatched SCope", scope.Line);
                            }
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the TypeIndex from the type names used by fields and from the parsed type
        /// declarations.
        /// </summary>
        class typeIndexer
        {
            /// <summary>
            /// Drops a leading "{" and any piece starting with "#", so directives inside a body do
            /// not become members.
            /// </summary>
            private static string[] splitBody(string body, string delemiter)
                => body.TrimStart("{")
                    .SplitTrimmed(delemiter)
                    .WhereNotPredicate(p => p.StartsWith("#")).ToArray();

            /// <summary>
            /// Carries the text after the closing brace as alias, e.g. "point_t" from "} point_t;".
            /// </summary>
            record _type(string name, string body, string alias, FilePath ORigin) : type(name, body, ORigin);
            
            /// <summary>
            /// Holds the declarations tokenize set aside instead of indexing.
            /// </summary>
            private record remainder(type[] uncertain);
           
            static Solution.Type create(string name, int size, bool isSigned) => new Solution.Type.Primitive(name, isSigned) { Size = size };

            /// <summary>
            /// Primitive types with fixed sizes and signedness; only those whose names appear among
            /// the used type names enter the index.
            /// </summary>
            static Solution.Type[] STATIC_TYPES = [
            create("void", 0, false),
            create("bool", 1, false),create("boolean", 1, false),
            create("char", 1, true),create("unsigned char", 1, false),
            create("short", 2, true),create("unsigned short", 2, false),
            create("int", 4, true), create("unsigned int", 4, false),
            create("long", 4, true), create("unsigned long", 4, false),
            create("long long", 8, true), create("unsigned long long", 8, false),
            create("float", 4, true), create("double", 8, true),
            create("uint8_t", 1, false),create("int8_t", 1, true),
            create("uint16_t", 2, false), create("int16_t", 2, true),
            create("uint32_t", 4, false), create("int32_t", 4, true),
            create("uint64_t", 8, false), create("int64_t", 8, true),
        create("wchar_t", 2, true),create("char16_t", 4, true),create("char32_t", 8, true)
        ];
#pragma warning disable IDE1006 // Naming Styles
            /// <summary>
            /// Converts declarations into index entries in input order. A function pointer's return
            /// type and a struct member's type only resolve if already indexed, so a type declared
            /// later in the sequence is seen as Unknown.
            /// </summary>
            static remainder tokenize(IEnumerable<type> declared, ref TypeIndex index)
            {
                List<type> unhandled = [];
                foreach (var d in declared)
                {
                    switch (d)
                    {
                        // Function pointer typedefs become FunctionPointer entries with arguments
                        // parsed by FieldMatcher, resolved against the index as it stands.
                        case type.functionPointer fp:
                            var returnType = index.TryGetValue(fp.Return, out var v)
                           ? v
                           : new(fp.Return, Solution.TypeIdentifier.Unknown);

                            var funcType = new Solution.FunctionPointer(fp.name, returnType)
                            {
                                Arguments = [..FieldMatcher.ConvertArguments(fp.Arguments.SplitTrimmed(","), index)]
                            };
                            index.renamed.AddOrUpdate(d, funcType.Name);
                            index.AddOrUpdate(funcType.Name, funcType);
                            break;

                        // A body with more than one "}" holds nested braces; such declarations are
                        // set aside in the returned remainder instead of being indexed.
                        case type when d.body.Count(c => c.Equals('}')) > 1:
                            unhandled.Add(d);
                            break;

                        default:
                            {
                                // A body "{ int x; int y; } point_t;" splits into the member text
                                // and the alias "point_t"; a body that does not split in two keeps
                                // the record as it is.
                                var actual = d.body.SplitTrimmed("}") switch
                                {
                                    [var m, var options] 
                                        => new _type(d.name, m, options.TrimEnd(";"), d.Origin),
                                    _ => d
                                };
                                string name = actual.name, tag = actual.tag;

                                // The alias becomes the name when present; with an empty alias the
                                // tag is used, and the tag falls back to the record's name, which
                                // is the kind word.
                                if (actual is _type alias)
                                {
                                    name = alias.alias == "" && d.tag is not null ? d.tag : alias.alias;
                                    tag = d.tag ?? alias.name;
                                }
                                // Enum bodies split on ",", e.g. "{ RED, GREEN = 5" gives members
                                // RED and GREEN with value 5.
                                if (actual.name == "enum")
                                {
                                    var fields = splitBody(actual.body, ",")
                                    .Select(m => m.SplitTrimmed("=") switch
                                    {
                                        [var filed] => new Solution.Type.Enum.Field(filed),
                                        [var filed, var value] => new Solution.Type.Enum.Field(filed, value),
                                        _ => new Solution.Type.Enum.Field(m)
                                    }).ToArray();
                                    var enm = new Solution.Type.Enum(name) { Tag = tag, Members = fields };

                                    index.renamed.AddOrUpdate(d, enm.Name);
                                    index.AddOrUpdate(enm.Name, enm);
                                }
                                else
                                {
                                    // Struct and union bodies split on ";" and each piece is
                                    // parsed as a field declaration.
                                    var tks = splitBody(actual.body, ";");

                                    List<Solution.Field> members = [];
                                    foreach (var item in tks)
                                    {
                                        // Member lines that the field parser rejects throw from
                                        // TryAnalyze; such a member is skipped.
                                        try
                                        {
                                            if (FieldMatcher.TryAnalyze(new expression(item, ""), out var memberInfo))
                                            {
                                                members.Add(FieldMatcher.Convert(memberInfo, index));
                                            }
                                        }
                                        catch (ParseException)
                                        {
                                        }
                                    }

                                    // The kind word picks Union or Struct; any other kind reaching
                                    // here becomes a Struct.
                                    Solution.Type.Composite struc = actual.name == "union"
                                        ? new Solution.Type.Union(name) { Members = [.. members], Tag = tag }
                                        : new Solution.Type.Struct(name) { Members = [.. members], Tag = tag };

                                    // renamed links the parsed record to its indexed name so the
                                    // folder analysis can later find which file declared it.
                                    index.renamed.AddOrUpdate(d, struc.Name);
                                    index.AddOrUpdate(struc.Name, struc);
                                }

                                break;
                            }
                    }
                }

                return new(unhandled.ToArray());
            }

            /// <summary>
            /// Indexes used primitives first, then declared types.
            /// </summary>
            public static TypeIndex IndexTypes(
                IEnumerable<string> typeNames,
            IEnumerable<type> declaredTypes)
            {
                var index = new TypeIndex();
                // The set removes duplicate type names. The names come from top-level field
                // declarations only, so a primitive used only inside a struct or as a parameter is
                // not added and resolves as Unknown.
                HashSet<string> used = [.. typeNames];
                Dictionary<string, Solution.Type> primitives = STATIC_TYPES.ToDictionary(t => t.Name, t => t);


                // Only names found among the primitives are added; the other used names are left
                // for the declared types.
                used.SplitOnPredicate(primitives.ContainsKey, out _).ForEach(usedPrimitive =>
                    index.Add(usedPrimitive, primitives[usedPrimitive]));

                // Runs after the primitives are added, so struct members and function pointer
                // returns of primitive types resolve.
                tokenize(declaredTypes, ref index);

                return index;
            }
        }
    }
}
