/*
 * Holds the result of analyzing C sources as plain data: a solution has a root folder and an array
 * of files, and each file lists its include strings and the symbols found in it. Every symbol
 * derives from Reference. SymbolKind tags each symbol as a field, define, function or type, so
 * callers can branch on the kind instead of checking the class. The types carry data only and do
 * no parsing.
 */
using System;

using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace NorleRo.Parsers.C
{
    public class SolutionOld : IHasTimestamp, ISolutionAnaylzer<SolutionOld>, IFileAnaylzer<SolutionOld.File>
    {
        /// <summary>
        /// Set to local time when the instance is built, unless a caller assigns it.
        /// </summary>
        public DateTime TimeStamp { get; set; } = DateTime.Now;
        public Folder Root { get; set; }

        /// <summary>
        /// Starts empty rather than null, so a fresh solution enumerates no files instead of
        /// throwing.
        /// </summary>
        public File[] Files = Array.Empty<File>();

        [System.Diagnostics.DebuggerDisplay("{debug}")]
        public class File : WeakEntry
        {
            /// <summary>
            /// Falls back to an empty string when no file name comes back for Path.
            /// </summary>
            private string debug => FilePathExtensions.FileName(Path, true) ?? "";

            public FilePath Path = (FilePath)"";

            public string[] Includes = Array.Empty<string>();

            public Reference[] Symbols = Array.Empty<Reference>();
        }

        [System.Diagnostics.DebuggerDisplay("{Type} {Name}")]
        public abstract class Reference : WeakEntry
        {
            public string Type;

            public string Link;

            public abstract SymbolKind SymbolType { get; }
        }

        public class Field : Reference
        {
            public bool IsVolatile;

            public bool IsPointer;

            /// <summary>
            /// This property has no setter or initializer, so it returns the default enum value,
            /// Field; Defined inherits this.
            /// </summary>
            override public SymbolKind SymbolType { get; }

            public class Defined : Field
            {
                public int? Size;

                public int? ArrayLength;
            }
        }

        [System.Diagnostics.DebuggerDisplay("{Type} {Name} ({ParameterExpression})")]
        public class Function : Reference
        {
            public string ParameterExpression = "";

            override public SymbolKind SymbolType => SymbolKind.Function;

            public SourceCode Source = new();
        }

        public class Define : Reference, IHasValue<string>
        {
            public string Value { get; set; }

            override public SymbolKind SymbolType => SymbolKind.Define;
        }

        public class TypeDef : Reference
        {
            override public SymbolKind SymbolType => SymbolKind.Type;

            /// <summary>
            /// Record equality also compares IsPointer and the runtime type, so a ConstField never
            /// equals a TypeField with the same name.
            /// </summary>
            public record TypeField(string Name) : IEquatable<TypeField>
            {
                public string Name { get; init; } = Name;

                public bool IsPointer;
            }

            public record ConstField(string Name, string Value) : TypeField(Name)
            {
                public string Value { get; init; } = Value;
            }

            /// <summary>
            /// Union, Struct and Enum differ only by class; they share Tag and Fields.
            /// </summary>
            public class Composite : TypeDef
            {
                public string Tag;

                public TypeField[] Fields = Array.Empty<TypeField>();
            }

            public class Union : Composite { }

            public class Struct : Composite { }

            public class Enum : Composite { }

            public class Unknown : TypeDef { }

            public class Alias : TypeDef
            {
                public string BaseType;
            }

            public class ExpressionType : Alias { }
        }

        public enum SymbolKind
        {
            Field,
            Define,
            Function,
            Type,
        }
    }
}
