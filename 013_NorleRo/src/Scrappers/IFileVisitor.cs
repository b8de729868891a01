/*
 * File visitor: DoVisit returns a yes or no for each file, and OnVisit handles a file.
 */
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Parsers;
using NorleRo.SourceGenerators;

namespace NorleRo.Scrappers;

public interface IFileVisitor
{
    Boolean DoVisit(FilePath file);
    void OnVisit(FilePath file);
}
