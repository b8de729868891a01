/*
 * Saves and loads objects as JSON through one shared static serializer that includes fields and
 * indents its output. Save makes the parent folder if needed, then serializes and writes, turning
 * serialize or write errors into a failed Failable. Each TryRead overload checks that the file
 * exists, reads its whole text and hands it to TryDeserialize, which returns false and leaves
 * content at default when deserialization fails.
 */
using NorleRo.Classes;
using NorleRo.Helpers;
using NorleRo.JSON;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    public class JsonFile
    {
        /// <summary>
        /// Every method here uses this one serializer, so reassigning it changes how all files are
        /// written and read.
        /// </summary>
        public static JSONSerializer Serializer = new JSONSerializer(o =>
        {
            o.IncludeFields = true;
            o.WriteIndented = true;
        });

        public static Failable Save<TJson>(FilePath file, TJson content)
        {
            return Save(file, typeof(TJson), content!);
        }

        public static Failable Save(FilePath file, Type contentType, object content)
        {
            File.Exists(file.Path);
            // Folder creation runs outside the try, so errors while creating it throw instead of
            // returning a failed Failable.
            if (!file.GetParentDirectory().Location.Exists())
                file.GetParentDirectory().CreateFolder();
            try
            {
                string jsonString = Serializer.Serialize(content, contentType);
                File.WriteAllText(file.Path, jsonString);
            }
            catch (Exception e)
            {
                return e;
            }

            return true;

        }

        public static bool TryDeserialize<TJson>(string json, Type contentType, out TJson content)
        {
            content = default!;
            var result = Serializer.Deserialize<TJson>(json, contentType);
            if (result.Failed)
                return false;
            content = result.Value!;
            return true;
        }

        public static bool TryRead(FilePath filePath, Type contentType, out object content)
        {
            content = null!;
            if (!File.Exists(filePath))
                return false;
            // Only a missing file gives false; read errors from an existing file propagate as
            // exceptions.
            var json = File.ReadAllText(filePath);
            return TryDeserialize(json, contentType, out content);
        }

        public static bool TryDeserialize<TJson>(string text, out TJson content)
        {
            content = default!;
            var result = Serializer.Deserialize<TJson>(text, null);            
            if (result.Failed)
                return false;
            content = result.Value!;
            return true;
        }

        public static string Serialize<TJSon>(TJSon content)
        {
            return Serializer.Serialize(content!, typeof(TJSon));
        }

        public static bool TryRead<TJson>(FilePath filePath, out TJson content)
        {
            content = default!;
            if (!File.Exists(filePath))
                return false;
            var json = File.ReadAllText(filePath);            
            return TryDeserialize(json, out content);
        }

    }

}
