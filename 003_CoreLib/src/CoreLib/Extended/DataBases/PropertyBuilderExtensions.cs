using System.Text.Json;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CoreLib.Extended.DataBases;

public static class PropertyBuilderExtensions
{
    /// <summary>
    /// Stores a value that has no column mapping of its own as JSON text, and reads it back into
    /// the property's type.
    /// </summary>
    public static PropertyBuilder<TProperty> HasJSONConversion<TProperty>(this PropertyBuilder<TProperty> builder)
        => builder.HasConversion(
            value => JsonSerializer.Serialize(value, (JsonSerializerOptions?)null),
            text => JsonSerializer.Deserialize<TProperty>(text, (JsonSerializerOptions?)null)!);
}
