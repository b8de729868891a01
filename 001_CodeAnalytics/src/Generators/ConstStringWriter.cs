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
    private const string tempPath = @"E:\CompiledExport.txt";

    public void Array<TTarget>(TTarget[] value, string name)
    {
        var type = typeof(TTarget);
        var now = DateTime.Now.ToString("dd.MM.yyyy");

        // The attribute header records the element type and the day of export in dd.MM.yyyy form.
        var header = $"Compiled<{type}[]>(\"{now}\")";

        var hederinitType = $"[{header}]";

        var header2 = $"public const string {name} = ";

        var legacyType = JSONSerializer.Flattened.Serialize(new CompiledArray<TTarget>()
        {
            Items = value
        }, typeof(CompiledArray<TTarget>));
        // Roslyn escapes the serialized JSON as a string literal; a null result becomes an empty
        // literal.
        var ser = SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(legacyType ?? "", ""));
        var literal = ser.ToFullString();

        var hederinit = SyntaxFactory.ParseExpression(hederinitType);
        var header2init = SyntaxFactory.ParseExpression(header2);

        using FileTextWriter writer = new((FilePath)tempPath);
        
        writer.WriteLine(hederinit.ToFullString());
        // The escaped literal, quotes included, is wrapped again in triple quotes to form the
        // constant's value.
        writer.WriteLine($"{header2init.ToFullString()}\"\"\"{literal}\"\"\";");
    }
}
