/*
 * Describes a command passed to the app as arguments. UpdateRequest prints itself as "Update
 * <assembly> <path>", encoding spaces in the path, and TryParse reads that form back.
 */
using NorleRo.Parsers;
using NorleRo.Types;

namespace DallaDex.FileSystem;
public abstract record AppCommand
{
    public abstract string Command { get; }
    public abstract string PrintArgs();
    public record UpdateRequest(string Assembly, string ProcessPath) : AppCommand
    {
        public override string Command => "Update";
        /// <summary>
        /// Spaces become -.- so the path stays one argument, e.g. "C:\My App" prints as
        /// "C:\My-.-App", and TryParse restores it.
        /// </summary>
        public override string PrintArgs() => $"{Command} {Assembly} {ProcessPath.Replace(" ", "-.-")}";
        public static bool TryParse(string[] args, out UpdateRequest? command)
        {
            command = null;
            if (args.Length < 3 || args[0] != "Update")
                return false;
            command = new(args[1], args[2].Replace("-.-", " "));
            return true;
        }
    }
}
