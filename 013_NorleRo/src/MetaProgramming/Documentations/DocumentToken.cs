/*
 * Represents one node of the documentation tree: the parsed keyword, reference and text, the
 * header, content and CSS inherited from DocumentationRender, and child tokens.
 */
using System.Diagnostics;
using NorleRo.Interfaces;
namespace NorleRo.MetaProgramming.Documentations;

[DebuggerDisplay("{Keyword} {Name}")]
public class DocumentToken : DocumentationRender, IEntry
{
    public int Indentation;
    public bool IsFunction;
    public string? Reference;

    public string? Keyword;
    /// <summary>
    /// Prefers the header's name, then the reference, then the raw text.
    /// </summary>
    public string Name => Header == null ? Reference == null ? Text : Reference : Header.Name;

    public void Add(DocumentToken token) => Items.Add(token);


    public string Text = "";
    public List<DocumentToken> Items = [];

    static readonly IDGenerator idGen = new();
    /// <summary>
    /// Each instance draws its ID from one generator shared by all tokens.
    /// </summary>
    public int ID { get; } = idGen.Next;

    public class UnnamedRoot : DocumentToken
    {
    }
}
