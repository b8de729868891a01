/*
 * Wraps file extensions and folder paths in small types that convert to and from plain strings.
 * This lets them stand in wherever a string is expected and be joined into file paths.
 */
namespace DallaDex.FileIO
{
  public static class AppExtensions
  {
    public static AppExtension UserSettings => ".DRANOVEXConfig";
  }

  public class AppExtension
  {
    public static implicit operator string(AppExtension a) => a.Extension;
    public static implicit operator AppExtension(string s) => new AppExtension() { Extension = s };
    public string Extension { get; private set; }
    public override string ToString() => Extension;
  }

  public class Subfolder
  {
    public Subfolder(Subfolder prev, string folderName) : this($"{prev}{folderName}") { }
    /// <summary>
    /// Every path gets a trailing backslash, so Create can append a name directly: "C:\App" becomes
    /// "C:\App\", and Create("Files") then gives "C:\App\Files\".
    /// </summary>
    public Subfolder(string fullPath) => Path = fullPath + "\\";
    public Subfolder() { }

    public Subfolder Create(string name) => new Subfolder(this, name);
    public static implicit operator string(Subfolder a) => a.Path;
    public static implicit operator Subfolder(string s) => new Subfolder(s);

    public virtual string Path { get; set; }
    public override string ToString() => Path;

  }
}
