using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace CodeAnalytics.Analyzers;

public class TypeFinder : SyntaxVisitor
{
    public string TargetClass { get; init; } = "";

    public override void VisitClassDeclaration(ClassDeclarationSyntax node)
    {      
        // Classes without an identifier value never match.
        if (node.Identifier.Value == null) return;        
        // A class that does not match is still walked, so a target nested in it is found.
        if (node.Identifier.Value.ToString() != TargetClass) { base.VisitClassDeclaration(node); return; }
        // Hands the matching class to the next visitor, then sets Break.
        Return(node);        
    }
}
