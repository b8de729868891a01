/*
 * Scans every .cs file under a folder line by line, with no real parsing. From each file it keeps
 * the namespace and the names of class, interface and enum declarations that begin with public or
 * internal. TryParseDirectory turns each accepted file into a File record with a relative
 * location. The file's types become Type records whose FullName is the namespace, a dot and the
 * name, and the records link back to the file.
 */
using NorleRo.Formatters;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Parsers;
using NorleRo.Types;

namespace NorleRo.MetaProgramming.DotNet
{
    public sealed class SolutionTypeDumb : ISolutionAnaylzer<SolutionTypeDumb.Solution>
    {

        private class _typeparser : FileConsumer<fileContent>
        {
            protected override bool TryConsume(ITextEnumerator input, out fileContent match)
            {

                string? nspace = null;
                List<string> types = new();

                // Every line is read to the end, so when a file has several namespace lines, the
                // last one wins.
                while (input.Any())
                {
                    var shortLine = input.CurrentLine.TrimStart();
                    if (shortLine.StartsWith("namespace"))
                    {
                        nspace = shortLine.TrimStart("namespace").TrimEnd(";").Trim();
                    }
                    else if(shortLine.StartsWithAny(visibilities))
                    {
                        // Only declarations whose type keyword comes right after the visibility
                        // word are recorded; records and structs are never in typeKeywords, so
                        // they are not collected.
                        shortLine = shortLine.StripStartFrom(visibilities);

                        if(shortLine.StartsWithAny(typeKeywords))
                        {
                            shortLine= shortLine.StripStartFrom(typeKeywords, null, " ");
                            // The text before the first ':' is kept, which drops any base type
                            // list.
                            shortLine=shortLine.SplitTrimmed(":").First();

                            shortLine = shortLine.TrimEnd(";").TrimEnd("{");
                            types.Add(shortLine);
                        }
                    }

                    input = input.ConsumeLine();
                }
                // A file without a namespace line or without any matching declaration is handed to
                // the base consumer.
                if(nspace == null || types.Count == 0)
                    return base.TryConsume(input, out match);

                match = new(nspace,types);
                return true;

                
            }

            private readonly string[] visibilities = ["public", "internal"];
            private readonly string[] typeKeywords = ["class", "interface", "enum"];

        }


        private record fileContent(string Namespace,List<string> Types);
        public class Solution : Named
        {
            public Folder Root;
            public List<File> Files = new();

        }
        public class Type : Named
        {
            public required File Parent;
            public string FullName;
        }
        public class File : Named
        {
            public required string Location;
            public string Namespace;
            public Type[] Types = Array.Empty<Type>();
        }

        /// <summary>
        /// Always returns true; a file the parser does not accept is just left out of Files.
        /// </summary>
        public static bool TryParseDirectory(Folder directory, out Solution result)
        {

            result = new()
            {
                Name = directory.Name,
                Root = directory,
            };
            _typeparser parser = new();
            foreach (var FileSource in directory.IterateFilesRecursivlyWithExtension(".cs"))
            {
                if (parser.TryOpen(FileSource, out var fileContent))
                {
                    File sourceFile = new()
                    {
                        Name = FileSource.FileName(true),
                        Location = FileSource.AsReleativeFrom(directory)!,
                        Namespace = fileContent.Namespace,
                    };
                    // FullName is built by joining strings, so a file with nested or generic types
                    // yields names with the same dotted shape.
                    sourceFile.Types = fileContent.Types.Select(typeName=> new Type() { Name = typeName,  FullName = sourceFile.Namespace + "." + typeName, Parent= sourceFile }).ToArray();
                    result.Files.Add(sourceFile);
                }
            }
            return true;



        }
    }
}
