/*
 * Wraps a directory path as a value object with a name, a hash-based ID, a validity check and
 * listings of its files and subdirectories. Implicit conversions let strings, FilePath and Folder
 * be used interchangeably, so members often pass the Folder itself where a path string is
 * expected. Listings return nothing for a path that isn't an existing directory, and the file
 * listing swallows access denial.
 */
using System.Diagnostics;
using NorleRo.Generics;
using NorleRo.Helpers;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace NorleRo.FileSystem;

[DebuggerDisplay("{Name}")]
public class Folder : IHasID, IHasName
{
    /// <summary>
    /// Strips the leading dot and turns forward slashes into backslashes before resolving under
    /// root. For example, "./a/b" becomes "\a\b", and Subfolder then trims that leading backslash.
    /// </summary>
    public static Folder Create(string path, Folder root)
    {
        if (path.StartsWith("."))
            path = path.TrimStart(".");

        path = path.Replace("/", "\\");
        return root.Subfolder(path);
    }

    public static Folder Current => Directory.GetCurrentDirectory();

    public string Name { get; }

    public int ID { get; }

    public static implicit operator Folder(FilePath f) => new Folder(f);
    public static implicit operator FilePath(Folder f) => f.Location;
    public static implicit operator string(Folder f) => f.Location;

    public static implicit operator Folder(string path) => new Folder(path);


    public FilePath Location { get; protected set; }

    /// <summary>
    /// Only files are counted, so a folder that holds subfolders but no files is still Empty.
    /// </summary>
    public bool Empty => !IsValid || !getFiles(Location).Any();


    public bool IsValid => Location.IsDirectory();

    public Folder() : this(Directory.GetCurrentDirectory())
    {

    }

    /// <summary>
    /// A trailing backslash is removed, and a two-character path such as "C:" gets one back as
    /// "C:\", so a drive root stays a root. ID is the hash of this normalized string, which in .NET
    /// Core can differ between process runs.
    /// </summary>
    public Folder(string path)
    {
        path = path ?? "";
        if (path.Any())
        {
            if (path.EndsWith("\\"))
                path = path.Remove(path.Length - 1);
            if (path.Length == 2)
                path += "\\";
        }

        Location = path;
        ID = path.GetHashCode();
        Name = Location.FriendlyName();
    }

    public IOptional<Folder> ParentFolder => getParent();

    /// <summary>
    /// Yields a parent only if this folder exists and the parent's full path is strictly shorter
    /// than Location. Any exception during the lookup also yields empty.
    /// </summary>
    private IOptional<Folder> getParent()
    {
        if (IsValid)
            try
            {
                var parentInfo = Directory.GetParent(this);
                if (parentInfo.FullName.Length < Location.Path.Length)
                    return IOptional.Set(new Folder(parentInfo.FullName));
            }
            catch (Exception)
            { }

        return IOptional.Empty<Folder>();
    }

    /// <summary>
    /// Queries the disk again on every access; nothing is cached.
    /// </summary>
    public virtual IEnumerable<Folder> Subfolders
    {
        get
        {
            if (!IsValid)
                return Enumerable.Empty<Folder>();

            return Directory.GetDirectories(Location).Select(p => new Folder(p));
        }
    }

    public virtual IEnumerable<FilePath> Files
    {
        get
        {
            if (!IsValid)
                return Enumerable.Empty<FilePath>();

            return getFiles(Location).Select(p => new FilePath(p));
        }
    }

    /// <summary>
    /// The parameter shadows the Location property. Access denial gives an empty array, while other
    /// IO errors propagate.
    /// </summary>
    private string[] getFiles(string Location)
    {
        try
        {
            return Directory.GetFiles(Location);
        } catch (UnauthorizedAccessException) { return []; }
    }
}
