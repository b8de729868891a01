using System.Text.Json;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace NorleRo.JSON;

/// <summary>
/// System.Text.Json with a fixed set of options; reading returns a failed result instead of
/// throwing.
/// </summary>
public class JSONSerializer
{
    /// <summary>
    /// Public fields included, written on one line.
    /// </summary>
    public static JSONSerializer Flattened { get; } = new(o =>
    {
        o.IncludeFields = true;
        o.WriteIndented = false;
    });

    /// <summary>
    /// Public fields included, written indented.
    /// </summary>
    public static JSONSerializer Fields { get; } = new(o =>
    {
        o.IncludeFields = true;
        o.WriteIndented = true;
    });

    readonly JsonSerializerOptions options = new();

    public JSONSerializer(Action<JsonSerializerOptions> configure)
    {
        configure(options);
    }

    public string Serialize(object content, Type contentType) =>
        JsonSerializer.Serialize(content, contentType, options);

    /// <summary>
    /// contentType, when given, is the type read (it must be assignable to TJson); null reads TJson.
    /// </summary>
    public Failable<TJson> Deserialize<TJson>(string json, Type? contentType = null)
    {
        try
        {
            return new Failable<TJson>((TJson?)JsonSerializer.Deserialize(json, contentType ?? typeof(TJson), options));
        }
        catch (Exception e)
        {
            return new Failable<TJson>(e);
        }
    }

    /// <summary>
    /// False when the file is missing or does not parse.
    /// </summary>
    public bool TryDeserializeFile<TJson>(FilePath file, out TJson content)
    {
        content = default!;
        if (!File.Exists(file.Path))
            return false;
        var result = Deserialize<TJson>(File.ReadAllText(file.Path));
        if (result.Failed)
            return false;
        content = result.Value!;
        return true;
    }
}
