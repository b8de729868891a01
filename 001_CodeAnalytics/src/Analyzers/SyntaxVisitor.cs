/*
 * Chains syntax walkers into a pipeline. Stack links the given visitors in order behind a root
 * that walks nothing itself and only forwards each node to the first. A visitor passes a node
 * onward with Continue, or with Return, which also sets Break for callers such as
 * Analyzer.VisitDocuments.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace CodeAnalytics.Analyzers;

public class SyntaxVisitor : CSharpSyntaxWalker
{
    private bool root;

    public static SyntaxVisitor Stack(params SyntaxVisitor[] visitors)
    {
        var first = new SyntaxVisitor()
        {
            root = true
        };
        
        var last = first;

        foreach (var visitor in visitors)
        {
            last.Next = visitor;
            last = visitor;
        }

        return first;
    }

    public bool Break { get; protected set; }

    public SyntaxVisitor Next { get; set; }

    public string Tag { get; init; } = "";

    public override void Visit(SyntaxNode? node)
    {
        if (root && Next != null)
        {
            Next.Visit(node);
            return;
        }

        base.Visit(node);
    }

    protected void Continue(SyntaxNode Node)
    {
        Next?.Visit(Node);
    }

    protected void Return(SyntaxNode Node)
    {
        Continue(Node);
        Break = true;
    }
}
