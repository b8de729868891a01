/*
 * Adapts a text consumer to whole files. A file that passes IsValid has all its lines read into a
 * text enumerator and consumed. The remainder is always reported empty, so a file counts as one
 * complete match. Subclasses override the two-argument TryConsume, which by default defers to the
 * base text consumer.
 */
using NorleRo.FileSystem;

namespace NorleRo.Parsers;

public class FileConsumer<TOutput> : TextConsumer<TOutput>
{
    protected virtual ITextEnumerator GetEnumerator(FilePath file)
        => new TextEnumerator(Enumerate(file.ReadAllLines()));

    public virtual bool IsValid(FilePath file)
    {
        return true;
    }

    protected virtual bool TryConsume(ITextEnumerator input, out TOutput match)
    {
        return base.TryConsume(input, out match, out var _);
    }

    public override bool TryConsume(ITextEnumerator input, out TOutput match, out ITextEnumerator remainder)
    {
        remainder = new TextEnumerator(Array.Empty<string>());
        return TryConsume(input, out match);
    }

    public virtual bool TryOpen(FilePath file, out TOutput output)
    {
        if (IsValid(file))
            return TryConsume(GetEnumerator(file), out output, out var _);

        output = default;
        return false;
    }
}
