using System;
using System.Collections.Generic;
using System.Linq;

using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DallaDex.Processing;

/// <summary>
/// Wraps a folder and remembers which files Scan has already returned.
/// </summary>
public class ContentFolder : IHasID, IHasName
{
    // Data. 
    protected Folder folder;

    public int ID => folder.ID;
    public string Name => folder.Name;
    public FilePath Location => folder.Location;

    /// <summary>
    /// Subclasses narrow which files count; by default every file is accepted.
    /// </summary>
    protected virtual Predicate<FilePath> IsValidFile { get; } = _ => true; 

    List<FilePath> seenPaths = [];

    public ContentFolder(string path)
    {
        folder = new(path);
    }

    /// <summary>
    /// Get the files of the folder.  
    /// </summary>
    protected IEnumerable<FilePath> Files => 
        folder.Files.WherePredicate(IsValidFile);

    /// <summary>
    /// Enumerate all new files of the folder.
    /// </summary>
    /// <param name="rescanAll"></param>
    /// <returns></returns>
    protected IEnumerable<FilePath> Scan(bool rescanAll = false)
    {
        // Forgetting the seen paths makes the next enumeration return every valid file again.
        if (rescanAll)
            seenPaths.Clear();

        var seenPredicate = new Predicate<FilePath>(seenPaths.Contains);

        // Add all newly seen paths and return the result enumerator.

        return Files
            .WhereNotPredicate(seenPredicate)
            .Select(path => {
                seenPaths.Add(path);
                return path;
            });
    }
}
