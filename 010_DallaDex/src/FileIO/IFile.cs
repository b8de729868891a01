using NorleRo.Attributes;
using NorleRo.Interfaces;

namespace DallaDex.FileIO;

/// <summary>
/// A stored file, known by its ID and its display name.
/// </summary>
public interface IFile : IDisplayable, IHasID
{
}

/// <summary>
/// A stored file together with its content.
/// </summary>
public interface IFile<TEntry> : IFile
{
    TEntry FileContent { get; }
}
