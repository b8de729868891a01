/*
 * Runs a syntax visitor over every document of the loaded project, doing nothing when no project
 * is loaded. A visitor that implements IDocumentVisitor decides for each document whether it is
 * walked. Each walked tree is visited from its root, and the loop ends once the visitor reports
 * Break.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Security.Principal;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace CodeAnalytics.Analyzers;

public class Analyzer
{
    protected bool notLoaded => !LoadedAssembly.HasLoaded;

    protected async Task VisitDocuments(SyntaxVisitor visitor)
    {
        if (notLoaded)
        {
            return;
        }

        foreach (var document in LoadedAssembly.Project.Documents)
        {
            var documentVisiting = visitor is IDocumentVisitor dv && dv.VisitDocument(document);
            if (documentVisiting || visitor  is not IDocumentVisitor)
            {
                var syntaxTree = await document.GetSyntaxTreeAsync();
                // Documents without a syntax tree are skipped.
                if (syntaxTree == null) continue;
                var root = await syntaxTree.GetRootAsync();
                visitor.Visit(root);

                if(visitor.Break)
                {
                    break;
                }
            }            
        }
    }
}

public interface IDocumentVisitor
{
    bool VisitDocument(Document document);
}
