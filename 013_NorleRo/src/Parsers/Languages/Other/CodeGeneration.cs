/*
 * Splices generated blocks into a sequence of lines, emitting each Insertion's Source lines just
 * before the line whose zero-based position equals its Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Linq;

namespace NorleRo.Parsers.Languages.Other
{
    public class CodeGeneration
    {
        public class Insertion : SourceCode
        {
            public int Index;
        }

        /// <summary>
        /// Runs lazily, and several insertions sharing an Index are all emitted at that spot. For
        /// lines a, b, c and one insertion of x at Index 1, the output is a, x, b, c. An Index that
        /// never equals a line position, such as the line count, is never emitted.
        /// </summary>
        public IEnumerable<string> Insert(IEnumerable<string> lines, IEnumerable<Insertion> insertions)
        {
            var insert = insertions.OrderBy(i => i.Index).ToList();
            if (insert.Count == 0)
            {
                foreach (var line in lines)
                {
                    yield return line;
                }

                yield break;
            }

            var lineNr = 0;
            Optional<Insertion> current = insert.Pop();

            foreach ( var line in lines )
            {
                while (current.HasValue && current.Value.Index == lineNr)
                {
                    foreach (var l in current.Value.Source)
                    {
                        yield return l;
                    }

                    current.Clear();
                    if (insert.Any())
                    {
                        current.Value = insert.Pop();
                    }
                }


                yield return line;
                ++lineNr;
            }
        }
    }
}
