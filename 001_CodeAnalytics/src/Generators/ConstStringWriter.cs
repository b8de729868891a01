/*
 * Turns an array into C# source text and writes both lines to a fixed export file. The first line
 * is an attribute naming the element type and the current date. The second is a public string
 * constant whose value is the array serialized to JSON inside a raw string literal.
 */
using System.Text.Json;
using CodeAnalytics.Analyzers;
using CodeAnalytics.Models;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Classification;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using NorleRo.FileSystem;
using NorleRo.JSON;

namespace CodeAnalytics.Generators;

public class ConstStringWriter
{
    private const string exportPath = @"E:\CompiledExport.txt";

    public void Array<TTarget>(TTarget[] value, string name)
    {
        var type = typeof(TTarget);
        var now = DateTime.Now.ToString("dd.MM.yyyy");

        var header = $"Compiled<{type}[]>(\"{now}\")";

        var attributeLine = $"[{header}]";

        var declaration = $"public const string {name} = ";

        var json = JSONSerializer.Flattened.Serialize(new CompiledArray<TTarget>()
        {
            Items = value
        }, typeof(CompiledArray<TTarget>));
        // Literal with explicit text emits the JSON unquoted and unescaped, and the final
        // WriteLine wraps it in triple quotes; a null result becomes empty.
        var literal = SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(json ?? "", "")).ToFullString();

        var attributeExpression = SyntaxFactory.ParseExpression(attributeLine);
        var declarationExpression = SyntaxFactory.ParseExpression(declaration);

        using FileTextWriter writer = new((FilePath)exportPath);
        
        writer.WriteLine(attributeExpression.ToFullString());
        writer.WriteLine($"{declarationExpression.ToFullString()}\"\"\"{literal}\"\"\";");
    }
}
