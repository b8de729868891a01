/*
 * Defines the record and wrapper shapes that expression lists deserialize into.
 */
namespace CodeAnalytics.Models;

public record PropertyLambda(string Name, string Value)
{
    public string? ParentClass { get; set; }
}

public class CompiledArray<T>
{
    public T[] Items { get; set; } = [];
}
