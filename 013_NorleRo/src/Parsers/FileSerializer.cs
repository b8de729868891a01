/*
 * Adds file writing to a file consumer: subclasses turn a value into text, which Serialize writes
 * as one line at the given path.
 */
using NorleRo.FileSystem;

namespace NorleRo.Parsers;

public abstract class FileSerializer<TOutput> : FileConsumer<TOutput> where TOutput : new()
{
    protected abstract string serialize(TOutput input);

    public void Serialize(TOutput input,FilePath location)
    {
        using var writer = new FileTextWriter(location);

        writer.WriteLine(serialize(input));
    }
}
