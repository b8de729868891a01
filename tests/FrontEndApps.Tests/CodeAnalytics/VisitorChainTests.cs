/*
 * Checks that a TypeFinder stacked ahead of a property-name recorder passes on only the members of
 * the class it is set to find. Each test parses the same source, runs the stack over the root,
 * then reads the recorded names and the finder's Break flag.
 */
using CodeAnalytics.Analyzers;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace FrontEndApps.Tests.CodeAnalytics;

public class VisitorChainTests
{
    /// <summary>
    /// The target sits between two other classes: if the finder let them through, Skipped or
    /// AlsoSkipped would show up among the recorded names.
    /// </summary>
    const string source = """
        class Other { public bool Skipped => true; }
        class AppQueries
        {
            public bool DeviceSelected => State.Selected is not null;
            public bool IsUpdating { get; set; }
        }
        class Later { public bool AlsoSkipped => false; }
        """;

    /// <summary>
    /// The recorder notes each property name it is handed.
    /// </summary>
    sealed class PropertyNames : SyntaxVisitor
    {
        public List<string> Names { get; } = [];

        public override void VisitPropertyDeclaration(PropertyDeclarationSyntax node) => Names.Add(node.Identifier.ValueText);
    }

    [Fact]
    public void TypeFinderHandsOnlyTheTargetClassToTheNextVisitor()
    {
        var finder = new TypeFinder { TargetClass = "AppQueries" };
        var names = new PropertyNames();

        SyntaxVisitor.Stack(finder, names).Visit(CSharpSyntaxTree.ParseText(source).GetRoot());

        Assert.Equal(["DeviceSelected", "IsUpdating"], names.Names);
        Assert.True(finder.Break);
    }

    [Fact]
    public void TypeFinderWithNoMatchPassesNothingOnAndDoesNotStop()
    {
        var finder = new TypeFinder { TargetClass = "Missing" };
        var names = new PropertyNames();

        SyntaxVisitor.Stack(finder, names).Visit(CSharpSyntaxTree.ParseText(source).GetRoot());

        Assert.Empty(names.Names);
        Assert.False(finder.Break);
    }

    [Fact]
    public void TypeFinderFindsATargetNestedInAnotherClass()
    {
        var finder = new TypeFinder { TargetClass = "AppQueries" };
        var names = new PropertyNames();

        // Wrapping the source in Outer puts AppQueries one level down, where the finder must still
        // reach it.
        SyntaxVisitor.Stack(finder, names).Visit(CSharpSyntaxTree.ParseText($"class Outer {{ {source} }}").GetRoot());

        Assert.Equal(["DeviceSelected", "IsUpdating"], names.Names);
    }
}
