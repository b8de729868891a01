/*
 * Gives file consumers a static helper that opens a path with a freshly constructed TParser.
 */
using NorleRo.FileSystem;
using NorleRo.Parsers;

namespace NorleRo.Interfaces;

public interface IFileConsumer<TParser> : IFileAnaylzer<TParser> where TParser : FileConsumer<TParser>,new()
{
    static bool TryReadDefault(FilePath path, out TParser output)
        => new TParser().TryOpen(path,out output);
}
