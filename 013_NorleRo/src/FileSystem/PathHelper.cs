/*
 * String utilities for backslash-separated paths: extension handling, splitting and joining,
 * shortening for display, and finding the directory part. Several methods split and join on a
 * doubled backslash, so two consecutive backslashes act as one separator and a path with single
 * backslashes stays a single element.
 */
using NorleRo.FileSystem;
using NorleRo.Linq;

namespace NorleRo.FileSystem
{
    public static class PathHelper
    {
        private static IEnumerable<string> SplitBackslash(this string self, string slash)
        {
            return self.Split(slash, StringSplitOptions.None);
        }

        public static string ConvertToAppConvention(string path, string sperator = "\\")
        {
            return path;
        }

        /// <summary>
        /// Without an extension, surrounding dots are trimmed from the input and the extension is
        /// appended, so "file" with ".txt" gives "file.txt". Otherwise Path.ChangeExtension
        /// replaces the existing extension.
        /// </summary>
        public static string AddOrReplaceExtension(string input, string extension)
        {
            if (!Path.HasExtension(input))
                return input.Trim('.') + "."+ extension.Trim('.');
            return Path.ChangeExtension(input, extension);
        }

        /// <summary>
        /// Splits on the two-character doubled backslash, not on single ones: "a\\b" gives [a, b],
        /// while "a\b" stays one element.
        /// </summary>
        public static List<string> PathToList(string path)
        {
            return path.SplitBackslash(@"\\").ToList();
        }

        public static string ListToPath(List<string> pathList)
        {
            return string.Join(@"\\", pathList);
        }


        /// <summary>
        /// Keeps the last lastXElementsVisible elements behind "..", optionally preceded by the
        /// first element. For example, [C:, a, b, c, d] with 2 and showRoot gives C:, .., c, d
        /// joined by doubled backslashes. A path with no more elements than the kept count plus
        /// root is returned unchanged.
        /// </summary>
        public static string Shorten(string path, int lastXElementsVisible, bool showRoot = true)
        {
            List<string> elements = PathToList(path);
            if (elements.Count <= lastXElementsVisible + (showRoot ? 1 : 0))
                return path;

            List<string> firstElements = new List<string>();
            if (showRoot)
                firstElements.Add(elements.First());
            firstElements.Add("..");

            return string.Join(@"\\", firstElements.Concat(elements.LastTake(lastXElementsVisible)));
        }

        public static void CreateMissingDirectories(string path)
        {
            Directory.CreateDirectory(GetDirectory(path));
        }

        /// <summary>
        /// Each single backslash becomes four; an empty string is returned as it is.
        /// </summary>
        public static string DoubleTheSlashes(string path)
        {
            if (path == "")
                return path;

            List<string> elements = path.SplitBackslash(@"\").ToList();
            return string.Join(@"\\\\", elements);
        }

        /// <summary>
        /// A path without an extension is taken as a directory already. Otherwise the last element
        /// is dropped, using the same doubled-separator split, or single backslashes when no doubled one is present.
        /// </summary>
        public static string GetDirectory(string path)
        {
            if (path == "")
                return path;

            if (!Path.HasExtension(path))
                return path;

            List<string> elements = PathToList(path);
            if (elements.Count() > 1)
                return ListToPath(elements.SkipLast(1).ToList());

            elements = path.SplitBackslash(@"\").ToList();
            if (elements.Count() > 1)
                return string.Join(@"\", elements.SkipLast(1));

            return path;
        }



    }
}
