/*
 * Represents parsed Razor source as a tree in which each node holds its lines and child Tokens.
 * Subclasses tag code, HTML and conditional blocks, and a conditional's predicate defaults to
 * false.
 */
using System;
using System.Diagnostics;
using NorleRo.Classes;

namespace NorleRo.Parsers.RazorPages;
[DebuggerDisplay("{debug}")]
public class RazorSource : SourceCode
{

    private string debug => $"{GetType().Name} [{Source.Length} : {Tokens.Length}] -> {Source[0]}...";
    
    public RazorSource[] Tokens = [];






    public class Code : RazorSource { }

    public class HTML : RazorSource { }

    public class Conditional : RazorSource
    {
        public Func<bool> Predicate { get; set; } = () => false;
    }
}
