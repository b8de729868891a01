using System.Diagnostics.CodeAnalysis;
using NorleRo.FileSystem;
using NorleRo.Linq;
using DynamicData.Kernel;

namespace DallaDex;

public static class PathHelper
{
	private static IEnumerable<string> SplitBackslash(this string self, string sperator) => self.Split(sperator);

	/// <summary>
	/// Rebuilds the path with a double backslash between parts; the default separator is handled by
	/// DoubleTheSlashes instead.
	/// </summary>
	public static string ConvertToAppConvention(string path, string sperator = "\\") 
	{
		// An empty path is returned as is.
		if (path == "") return path;
		if (sperator == "\\") return DoubleTheSlashes(path);
		var list = path.SplitBackslash(sperator).ToList();
		return string.Join(@"\\",list);
	}

	/// <summary>
	/// Adds the specified extension to a filePath String. 
	/// If there's an extension already specified, it replaces it
	/// If the extension string starats with '.' it omits it within result
	/// If input string ends with '.' it is omited within result
	/// </summary>
	/// <param name="input">The file path</param>
	/// <param name="extension">the extension to replace or add</param>
	/// <returns></returns>
	public static string AddOrReplaceExtension([NotNull]string input, [NotNull]string extension) 
		=> Path.HasExtension(input) ? Path.ChangeExtension(input, extension) : $"{input.Trim('.')}.{extension.Trim('.')}";
	 
	/// <summary>
	/// Splits only on double backslashes; a path with single separators comes back as one element.
	/// </summary>
	public static List<string> PathToList(string path) => path.SplitBackslash(@"\\").ToList();
	public static string ListToPath(List<string> pathList) => string.Join(@"\\", pathList);

	/// <summary>
	/// Shortenes a path so that only the last x elements are visible, as well as the root element
	/// </summary>
	/// <param name="path"></param>
	/// <param name="lastXElementsVisible"></param>
	/// <param name="showRoot"></param>
	/// <returns></returns>
	public static string Shorten(string path, int lastXElementsVisible, bool showRoot = true)
	{
		var pathList = PathToList(path);

		// Paths that already fit are returned unchanged. Example: "a\\b\\c\\d" with 2 kept and
		// root shown gives "a\\..\\c\\d".
		if (pathList.Count <= (lastXElementsVisible + (showRoot ? 1 : 0))) return path;

		var resultRange = new List<string>();
		if (showRoot) resultRange.Add(pathList.First());
		resultRange.Add("..");

		return string.Join(@"\\", resultRange.Concat(pathList.LastTake(lastXElementsVisible)));

	}

	/// <summary>
	/// Each single backslash becomes four characters, so "a\b" gives "a\\\\b".
	/// </summary>
	public static string DoubleTheSlashes(string path) 
	{
		if (path == "") return path;
		var list = SplitBackslash(path, "\\").ToList();
		return string.Join(@"\\\\",list);
	}

	/// <summary>
	/// Returns the Directory Path of a TestFilePath by dropping the file name and extension
	///
	/// @"c:\test\bin\run.exe" -> @"c:\test\bin"
	/// return path unchanged if theres no filename within
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public static string GetDirectory(string path) 
	{
		if (path == "") return path;

		// Without an extension the path is taken as a directory already.
		if (!Path.HasExtension(path)) return path;

		var fileParts = PathToList(path);
		// Drops the last element, which is the file name.
		if (fileParts.Count() > 1) return ListToPath(fileParts.SkipLast(1).AsList());

		var singleParts = path.SplitBackslash("\\").ToList();
		if (singleParts.Count > 1) return string.Join("\\", singleParts.SkipLast(1));

		return path;
	}

	public static void CreateMissingDirectories(string path) 
	{
		var directory = GetDirectory(path);
		Directory.CreateDirectory(directory);
	}

	/// <summary>
	/// Creates a file at path if it does not exist
	/// </summary>
	/// <param name="path"></param>
	public static void CreateFile(String path) 
	{
        CreateMissingDirectories(path);
        // Close releases the handle right away so the file can be opened again.
        if (!File.Exists(path)) File.Create(path).Close();
	}
}
