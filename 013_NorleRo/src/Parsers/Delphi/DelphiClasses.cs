/*
 * Builds a class inheritance forest for a Delphi source tree. DelphiClassHierarchyAnalyzer walks
 * the files under a root folder and has Parser turn each .pas file into Records holding class
 * name, parent name and file path. It keeps one Record per name and can cache the list in a
 * SaveState JSON file. analyzeProject then links the Records into Nodes in both directions and
 * returns the nodes without a known parent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using static NorleRo.Parsers.Delphi.DelphiClasses;

namespace NorleRo.Parsers.Delphi
{
    using NorleRo.Linq;
    public sealed class DelphiClasses
    {
        private static Lazy<DelphiClassHierarchyAnalyzer> analyzer = new Lazy<DelphiClassHierarchyAnalyzer>(new DelphiClassHierarchyAnalyzer());

        /// <summary>
        /// Uses the caching overload: a readable save file at saveState replaces the folder scan,
        /// and a fresh scan is written back to it.
        /// </summary>
        public static Node[] ParseProject(Folder Root, FilePath saveState) => analyzer.Value.ParseSolution(Root, saveState);


        public class Node : Item
        {
            public Optional<Node> Parent { get; set; } = new();
            public HashSet<Node> ChildNodes { get; set; } = new ();
        }

        public class SaveState : JsonFile
        {
            /// <summary>
            /// The records are changed in place. Paths are made relative to root only while
            /// serializing and are rebuilt afterwards, so the caller's array ends up with
            /// root-based paths again.
            /// </summary>
            public static void Save(FilePath path, Folder root, Record[] values)
            {
                values.ForEach(v => v.Path = root.MakeRelative(v.Path));
                Save(path, new SaveState() { Value = values });
                values.ForEach(c => c.Path = root.CreatePath(c.Path));
            }

            /// <summary>
            /// Returns false with an empty array when the file is missing or cannot be read as a
            /// SaveState. On success, the stored relative paths are resolved against root before
            /// the records are handed out.
            /// </summary>
            public static bool TryLoad(FilePath path, Folder root, out Record[] values)
            {
                if (path.Exists() && TryRead<SaveState>(path, out var state))
                {
                    state.Value.ForEach(c => c.Path = root.CreatePath(c.Path));
                    values = state.Value;
                    return true;
                }

                values = Array.Empty<Record>();
                return false;
            }
            public Record[] Value { get; set; } = Array.Empty<Record>();
        }

        [DebuggerDisplay("{Name}")]
        public class Item : Interfaces.Named
        {
            public FilePath Path { get; set; } = "";
        }

        public class Record : Item
        {
            public string? InheritsFrom { get; set; }
        }

        /// <summary>
        /// Matching is per line, so a declaration is only found when its name, '=' and 'class' sit
        /// on one line.
        /// </summary>
        public sealed class Parser : FileConsumer<Record[]>
        {
            private readonly string[] keywords = ["= class", "=class"];
            private const string PASCAL = ".pas";
            public override bool IsValid(FilePath file) => file.GetExtension() == PASCAL;
            public override bool TryOpen(FilePath file, out Record[] output)
            {
                if (base.TryOpen(file, out output))
                {
                    // TryConsume never sets a path, so each record is stamped with the file it
                    // came from.
                    output.ForEach(a => a.Path = file);
                    return true;
                }

                return false;
            }

            protected override bool TryConsume(ITextEnumerator input, out Record[] match)
            {
                var result = new List<Record>();
                // The helper leaves the enumerator where it was, so ConsumeLine is what moves on.
                // The result counts as success even when no line matched.
                while (input.Any())
                {
                    if (TryConsume(input, out var record, out input))
                    {
                        result.Add(record);
                    }
                    input = input.ConsumeLine();
                }
                match = result.ToArray();
                return true;
            }

            /// <summary>
            /// For 'TFoo = class(TBar, IBaz)', the '=' split gives 'TFoo' and 'class(TBar, IBaz)',
            /// and the '(' split gives 'class' and 'TBar, IBaz)', so the parent becomes 'TBar'.
            /// 'TFoo = class;' has no '(' and yields a Record without a parent.
            /// </summary>
            private bool TryConsume(ITextEnumerator input, out Record match, out ITextEnumerator remainder)
            {
                remainder = input;
                match = null;

                //  -- Match Keywords
                if (!keywords.MatchesAny(input.CurrentLine, false, StringComparison.CurrentCultureIgnoreCase)) return false;

                // -- Split
                var keywordSplit = input.CurrentLine.Split("=", StringSplitOptions.TrimEntries);
                if (keywordSplit.Length != 2) return false;

                // -- Create Record
                match = new Record().Named(keywordSplit[0]);

                // -- Split By Parenthises
                var parenthisesSplit = keywordSplit[1].Split("(", StringSplitOptions.TrimEntries).ToArray();
                // This comparison is case-sensitive, unlike the keyword check, so 'TFoo =
                // Class(TBar)' is accepted but gets no parent.
                if (parenthisesSplit.Length >= 2 && parenthisesSplit[0] == "class")
                {
                    match.InheritsFrom = trimParentClass(parenthisesSplit[1]);
                }

                return true;
            }

            /// <summary>
            /// Keeps only the first inherited name: 'TBar);' becomes 'TBar' after trimming ';' and
            /// then ')'.
            /// </summary>
            private string trimParentClass(string value)
            {
                value = value.Split(',', System.StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)[0];
                return value.Split("(", System.StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)[0].TrimEnd(';').TrimEnd(')');
            }
        }
    }

    class DelphiClassHierarchyAnalyzer
    {
        private static Parser classParser = new Parser();

        /// <summary>
        /// Records from all files are grouped by class name. Each group keeps its first Record with
        /// a parent, or else its first Record, so a parentless 'TFoo = class;' line does not hide a
        /// full declaration elsewhere.
        /// </summary>
        private Record[] parseSolution(Folder delphiRoot)
        {
            var parsedClasses = new List<DelphiClasses.Record>();
            foreach (var path in delphiRoot.IterateFilesRecursivly())
            {
                if (classParser.IsValid(path) && classParser.TryOpen(path, out var parsedFile))
                {
                    parsedClasses.AddRange(parsedFile);
                }
            }

            // -- Remove Duplicate Class Declarations
            return parsedClasses.GroupBy(c => c.Name).Select(g => g.FirstOrDefault(r => r.InheritsFrom != null) ?? g.First()).ToArray();
        }

        public Node[] ParseSolution(Folder delphiRoot, FilePath? saveState = null)
        {
            if (!SaveState.TryLoad(saveState, delphiRoot, out var classes))
            {
                classes = parseSolution(delphiRoot);
                SaveState.Save(saveState, delphiRoot, classes);
            }

            return analyzeProject(classes);
        }


        public Node[] ParseSolution(Folder delphiRoot)
        {
            return analyzeProject(parseSolution(delphiRoot));
        }
        /// <summary>
        /// A placeholder Node with an empty Path is made for any parent name that has no Record.
        /// Each pass links the current nodes to their parents and then moves on to those parents,
        /// collecting parentless nodes as roots. For A : B and B : C with C unparsed, pass one
        /// links A to B and B to C and queues {B, C}. Pass two relinks B and makes C a root. Pass
        /// three finds only C and stops with {C}.
        /// </summary>
        private Node[] analyzeProject(Record[] parsedClasses)
        {
            // -- Assign each Class a Node
            var nodes = parsedClasses.Select(c => new Node() { Name = c.Name, Path = c.Path }).ToList();

            // -- Create dictionary for Node Look 
            var nodeLookup = nodes.ToDictionary(c => c.Name, c => c);

            // -- Save current parent class name
            var parentClasses = parsedClasses.Where(p => p.InheritsFrom != null).ToDictionary(s => s.Name, s => s.InheritsFrom!);

            var rootNodes = new HashSet<Node>();
            while (nodes.Any())
            {
                var toAdd = new HashSet<Node>();
                foreach (var c in nodes)
                {
                    // -- If Parent Class Found
                    if (parentClasses.TryGetValue(c.Name, out var parentClass))
                    {
                        // -- Create Parent Class if not exists
                        if (!nodeLookup.TryGetValue(parentClass, out var parentClassNode))
                        {
                            parentClassNode = new Node() { Name = parentClass, Path = "" };
                            nodeLookup.Add(parentClass, parentClassNode);
                        }

                        // -- Assign Parent Class
                        c.Parent = parentClassNode;
                        // ChildNodes is a set, so when a node is relinked in a later pass no
                        // duplicate child is added.
                        parentClassNode.ChildNodes.Add(c);

                        // -- Move up One Level in the Hierarchy
                        toAdd.Add(parentClassNode);
                    }
                    else
                    {
                        rootNodes.Add(c);
                    }
                }

                nodes = toAdd.ToList();
            }

            return rootNodes.ToArray();
        }
    }
}
