/*
 * Supplies reusable validators for file paths, each yielding true on success or a message string
 * describing the failure.
 */
using NorleRo.Classes;
using NorleRo.Linq;

namespace NorleRo.FileSystem;

public static class PathValidations
{
    public static Validator<string> ValidFile => path =>
    {
        if (!string.IsNullOrEmpty(path) && File.Exists(path))
            return true;

        // Null and empty input both get the empty-path message. Any other input reaches this line
        // only when no file exists at that path.
        return path?.Equals("") ?? true ? "Path cannot be empty" : "File does not exist";
    };

    public static Validator<string> BinExtension => ExtensionValidation("bin", "binv2");

    public static Validator<string> ExtensionValidation(params string[] allowedExtensions)
    {
        return path =>
        {
            // Allowed extensions may be given with or without a leading dot. The comparison
            // ignores case, so "BIN" matches .bin, while a path with no extension fails.
            var cleanedExtensions = allowedExtensions.Select(x => x.StartsWith('.') ? x : "." + x).ToList();
            string pathExtension = Path.GetExtension(path); ;

            Predicate<string> _compareIgnoreCase = (e) => e.Equals(pathExtension, StringComparison.CurrentCultureIgnoreCase);
            if (!cleanedExtensions.Any(e => _compareIgnoreCase(e)))
                return "Invalid extension '" + pathExtension + "'";

            return true;
        };
    }

}
