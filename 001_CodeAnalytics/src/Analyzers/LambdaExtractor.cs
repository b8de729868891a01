/*
 * Finds the expression-bodied properties of classes with a given name in the loaded project. A
 * TypeFinder and the private Visitor are chained with SyntaxVisitor.Stack, so the Visitor only
 * sees class nodes the TypeFinder matched. The Visitor records each arrow property's name,
 * expression text and class, and Cache writes such results out as generated source through
 * ConstStringWriter.
 */
using CodeAnalytics.Generators;
using CodeAnalytics.Models;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace CodeAnalytics.Analyzers;

public sealed class LambdaExtractor : Analyzer
{
    public async Task<Failable<PropertyLambda[]>> GetPropertyLambdas(string typeName)
    {
        if (notLoaded)
        {
            return new Exception("Not loaded");
        }

        var typeFinder = new TypeFinder()
        {
            TargetClass = typeName
        };

        var visitor = new Visitor();

        // Chain order matters: the root forwards to typeFinder, which passes a matching class node
        // on to visitor.
        await VisitDocuments(SyntaxVisitor.Stack(typeFinder, visitor));
        
        return visitor.Results.ToArray();
    }

    private class Visitor : SyntaxVisitor
    {
        public List<PropertyLambda> Results { get; } = [];

        private string? lastVisitedClass;
        public override void VisitClassDeclaration(ClassDeclarationSyntax node)
        {
            lastVisitedClass = node.Identifier.ValueText;
            base.VisitClassDeclaration(node);
        }

        public override void VisitPropertyDeclaration(PropertyDeclarationSyntax node)
        {
            var arrow = node.DescendantNodes()
                .OfType<ArrowExpressionClauseSyntax>()
                .FirstOrDefault();

            if (arrow is null)
            {
                return;
            }

            string name = node.Identifier.ValueText;
            // The first descendant of the arrow clause is its expression, so public int Total => A
            // + B; yields name Total and value A + B.
            string value = arrow.DescendantNodes().First().ToString();

            Results.Add(new PropertyLambda(name, value)
            {
                ParentClass = lastVisitedClass
            });
        }
    }

    public void Cache(string typeName, PropertyLambda[] value)
    {
        ConstStringWriter writer = new();
        writer.Array(value, typeName);
    }
}
