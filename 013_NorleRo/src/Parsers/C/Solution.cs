using System.Diagnostics;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace NorleRo.Parsers.C;

/// <summary>
/// The C sources of a folder as SolutionParser models them: each file with its includes and
/// symbols, and the types all files declare, by name.
/// </summary>
public class Solution(Folder root)
{
    public Folder Root { get; } = root;

    public IReadOnlyDictionary<string, Type> Types { get; set; } = new Dictionary<string, Type>();

    public File[] Files { get; set; } = [];

    /// <summary>
    /// What kind of type a name stands for; Unknown when no declaration of it was found.
    /// </summary>
    public enum TypeIdentifier
    {
        Unknown,
        Primitive,
        Enum,
        Struct,
        Union,
        FunctionPointer
    }

    [DebuggerDisplay("{Name}")]
    public abstract class Symbol : WeakEntry
    {
        protected Symbol(string name) => Name = name;
    }

    [DebuggerDisplay("{Name}")]
    public class File : WeakEntry
    {
        public File(FilePath path)
        {
            Path = path;
            Name = path.FileName(true);
        }

        public FilePath Path { get; }

        public Include[] Dependencies { get; set; } = [];

        public Symbol[] Symbols { get; set; } = [];

        /// <summary>
        /// A ".c" file.
        /// </summary>
        public class Implementation(FilePath path) : File(path);

        /// <summary>
        /// A ".h" file.
        /// </summary>
        public class Header(FilePath path) : File(path);
    }

    /// <summary>
    /// An #include; a Reference when the included file is part of the solution.
    /// </summary>
    [DebuggerDisplay("#include {Name}")]
    public class Include(string name)
    {
        public string Name { get; } = name;

        public class Reference(File file) : Include(file.Name)
        {
            public File File { get; } = file;
        }
    }

    [DebuggerDisplay("{Identifier} {Name}")]
    public class Type(string name, TypeIdentifier identifier) : Symbol(name)
    {
        public TypeIdentifier Identifier { get; } = identifier;

        public class Primitive(string name, bool isSigned) : Type(name, TypeIdentifier.Primitive)
        {
            public bool IsSigned { get; } = isSigned;

            /// <summary>
            /// In bytes.
            /// </summary>
            public int Size { get; init; }
        }

        /// <summary>
        /// A struct or union: its tag and its member fields.
        /// </summary>
        public abstract class Composite(string name, TypeIdentifier identifier) : Type(name, identifier)
        {
            public string? Tag { get; init; }

            public Field[] Members { get; init; } = [];
        }

        public class Struct(string name) : Composite(name, TypeIdentifier.Struct);

        public class Union(string name) : Composite(name, TypeIdentifier.Union);

        public class Enum(string name) : Type(name, TypeIdentifier.Enum)
        {
            public string? Tag { get; init; }

            public Field[] Members { get; init; } = [];

            /// <summary>
            /// An enumerator; Value is null when the source gives none.
            /// </summary>
            [DebuggerDisplay("{Name} = {Value}")]
            public class Field(string name, string? value = null)
            {
                public string Name { get; } = name;

                public string? Value { get; } = value;
            }
        }
    }

    public class FunctionPointer(string name, Type returnType) : Type(name, TypeIdentifier.FunctionPointer)
    {
        public Type ReturnType { get; } = returnType;

        public Field[] Arguments { get; init; } = [];
    }

    [DebuggerDisplay("{Type.Name} {Name}")]
    public class Field(string name, Type type) : Symbol(name)
    {
        public Type Type { get; } = type;

        public bool IsPointer { get; init; }

        public KeywordArray Keywords { get; init; } = new();

        /// <summary>
        /// An array with a number for its length.
        /// </summary>
        public class Array(string name, Type type, int length) : Field(name, type)
        {
            public int Length { get; } = length;
        }

        /// <summary>
        /// An array whose length is an expression (a define, a sum …).
        /// </summary>
        public class DynamicArray(string name, Type type, string length) : Field(name, type)
        {
            public string Length { get; } = length;
        }

        /// <summary>
        /// An extern declaration, linked to the file that defines the field.
        /// </summary>
        public class FieldRef : Field
        {
            public FieldRef(Field declaration, File definedIn) : base(declaration.Name, declaration.Type)
            {
                IsPointer = declaration.IsPointer;
                Keywords = declaration.Keywords;
                Declaration = declaration;
                DefinedIn = definedIn;
            }

            public Field Declaration { get; }

            public File DefinedIn { get; }
        }
    }

    [DebuggerDisplay("{ReturnType.Name} {Name}()")]
    public abstract class Function(string name, Type returnType) : Symbol(name)
    {
        public Type ReturnType { get; } = returnType;

        public Field[] Arguments { get; init; } = [];

        public KeywordArray Keywords { get; init; } = new();

        /// <summary>
        /// A declaration without a body.
        /// </summary>
        public class Prototype(string name, Type returnType) : Function(name, returnType);

        public class Implementation(string name, Type returnType, SourceCode source) : Function(name, returnType)
        {
            public SourceCode Source { get; } = source;
        }
    }

    /// <summary>
    /// A #define: Value holds the replacement text.
    /// </summary>
    [DebuggerDisplay("#define {Name} {Value}")]
    public class Define(string name) : Symbol(name)
    {
        public string Value { get; init; } = "";

        /// <summary>
        /// A macro with parameters: Argument is the parameter list, Expression the body.
        /// </summary>
        public class Function(string name) : Define(name)
        {
            public string Argument { get; init; } = "";

            public string Expression { get; init; } = "";
        }

        /// <summary>
        /// A define whose value is an expression of more than one token.
        /// </summary>
        public class ExpressionValue(string name) : Define(name);
    }
}
