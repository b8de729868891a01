/*
 * Reads YAML text into a typed object through one shared YMLParser. TryOpen returns false for a
 * missing file, otherwise passes the whole text to TryRead, which splits it on newlines and
 * returns the parsed value only when the parser reports success.
 */
using DallaDex.FileSystem;
using NorleRo.Parsers;

namespace NorleRo.FileSystem
{
    public abstract class YMLFile
    {
        static YMLParser parser = new YMLParser();
        public static bool TryOpen<Tyml>(FilePath filePath, out Tyml content)
        {
            content = default!;
            if (!File.Exists(filePath))
                return false;
            string ymlText = File.ReadAllText(filePath);
            return TryRead(ymlText, out content);
        }

        public static bool TryRead<Tyml>(string ymlText, out Tyml content)
        {
            content = default!;
            var text = ymlText.Split("\n");
            var result = parser.Deserialize<Tyml>(text, null);
            if (result.Success)
            {
                content = result.Value!;
                return true;
            }
            content = default!;
            return false;
        }

    }
}
