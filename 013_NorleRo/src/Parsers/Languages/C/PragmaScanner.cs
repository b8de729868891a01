using System;
using System.Collections.Generic;

using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Parsers.C;

namespace NorleRo.Parsers.Languages.C
{
    using NorleRo.Linq;
    public class PragmaScanner
    {
        public class Pragma
        {
            public string Parameter { get; set; }
            public string Value { get; set; }
            public string Source { get; set; }
        }

        /// <summary>
        /// Shared by all calls; TryConsume works only on locals and its arguments, so no state
        /// carries over between files.
        /// </summary>
        static Anaylzer pragmaAnaylzer = new Anaylzer();

        public class Anaylzer : TextConsumer<Pragma[]>
        {
            public override bool TryConsume(ITextEnumerator input, out Pragma[] match, out ITextEnumerator remainder)
            {
                var list = new List<Pragma>();
                while (input.Any())
                {
                    if (input.CurrentLine.StartsWith("#pragma")) 
                    {
                        list.Add(new Pragma()
                        {
                            Parameter = input.CurrentLine.TrimStart("#pragma").Trim(),
                            Value = (input = input.ConsumeLine()).CurrentLine,
                        });
                    }
                    input = input.ConsumeLine();
                }

                match = list.ToArray();
                remainder = input.GetRemainder();
                return true;
            }
        }

        public static Pragma[] ParsePragmas(IEnumerable<FilePath> files)
        {
            List<Pragma> pragmas = new List<Pragma>();

            foreach (var file in files)
            {
                var enumerator = new CTextEnumerator(file.ReadAllLines());

                if (pragmaAnaylzer.TryConsume(enumerator, out var newPragmas, out var remainder))
                {
                    newPragmas.ForEach(m => m.Source = file.FileName(true));
                    pragmas.AddRange(newPragmas);
                }
            }

            return pragmas.ToArray();
        }

        public static Pragma[] ParsePragmas(Folder directory) => ParsePragmas(directory.IterateFilesRecursivlyWithExtension(".c"));
    }
}
