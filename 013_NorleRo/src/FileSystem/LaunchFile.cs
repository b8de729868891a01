/*
 * Stores settings classes as text files of Name = value lines, matched to public properties by
 * reflection. Save creates the parent folder if needed, writes a fixed comment header and one line
 * per property, and returns any exception as the Failable. TryRead gives false only for a missing
 * file; otherwise it builds a new instance and sets properties whose names appear in the file,
 * through one shared LaunchFileSerializer.
 */
using System.Reflection;
using DallaDex.FileSystem;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    public class LaunchFile
    {
        public static Failable Save<TLaunchFile>(FilePath file, TLaunchFile content) where TLaunchFile : LaunchFile
        {
            File.Exists(file.Path);
            if (!file.GetParentDirectory().Location.Exists())
                file.GetParentDirectory().CreateFolder();
            try
            {
                // Properties come from the runtime type of content, so a subclass passed as its
                // base type still writes all its properties.
                string[] lines = serializer.Serialize(content);
                File.WriteAllLines(file.Path, lines);
            }
            catch (Exception e)
            {
                return e;
            }
            return true;
        }   

        public static bool TryRead<TLaunchFile>(FilePath filePath, out TLaunchFile content) where TLaunchFile : LaunchFile, new()
        {
            content = default!;
            if (!File.Exists(filePath))
                return false;
            string[] text = File.ReadAllLines(filePath);            
            // The serializer's TryRead always returns true, so any existing file counts as read,
            // even if no line matched.
            return serializer.TryRead(text, out content);           
        }


        static LaunchFileSerializer serializer = new LaunchFileSerializer();

    }


    internal sealed class LaunchFileSerializer
    {
        private const string COMMENT = "//";
        private const string ASSIGNMENT = "=";
        private const char PADDING = ' ';

        public bool TryRead<TLaunchFile>(string[] text, out TLaunchFile content) where TLaunchFile : LaunchFile, new()
        {

            TLaunchFile file = new TLaunchFile();
            
            var table = readSettings(text);

            var proeprties = typeof(TLaunchFile).GetProperties();
            foreach (var (name, value) in table)
            {
                foreach (var prop in proeprties)
                {
                    // Names match exactly; file keys with no property, and properties missing from
                    // the file, are skipped, keeping the values new TLaunchFile() set.
                    if (prop.Name == name)
                    {
                        setTypedValue(prop, value, o => prop.SetValue(file, o));
                    }
                }
            }

            content = file;
            return true;
        }     

        public string[] Serialize<TLaunchFile>(TLaunchFile file)
        {
            Dictionary<string, string> properties = new();
            foreach (var property in file!.GetType().GetProperties())
            {
                properties.AddOrUpdate(property.Name, $"{property.GetValue(file)}");
            }

            return new[]
            {
                "// This is a comment",
                "// Configure application settings on launch",
                "// Application must be restarted to see changes",
                "",
            }.Concat(properties.Select(item => assign(item.Key, item.Value)))            
            .ToArray();
        }     

        private string assign(string name, string value)
        {
            // assign("Port", "8080") gives Port = 8080.
            return $"{name}{PADDING}{ASSIGNMENT}{PADDING}{value}"; ;
        }

        private void setTypedValue(PropertyInfo prop, string value, Action<object?> setter)
        {
            // Only string, int and bool are set; a value that fails to parse leaves the property
            // as it was, so Port = abc keeps an int Port at its default.
            if (prop.PropertyType == typeof(string))            
                setter(value);            
            else if (prop.PropertyType == typeof(int) && int.TryParse(value, out int intValue))            
                setter(intValue);            
            else if (prop.PropertyType == typeof(bool) && PrimitiveParsers.IsTrueOrFalse(value, out bool boolValue))
                setter(boolValue);
        }

        private Dictionary<string, string> readSettings(string[] input)
        {
            ITextEnumerator query = new TextEnumerator(input);
            Dictionary<string, string> table = [];
            while (query.Any())
            {
                // Only lines starting with // in the first column are comments; the header
                // Serialize writes begins this way.
                if (!query.CurrentLine.StartsWith(COMMENT)
                    && query.TrySplitAssignment(ASSIGNMENT, out var name, out string? value))
                {               
                    table.AddOrUpdate(name, value);
                }
                // The enumerator advances only by replacing query with what ConsumeLine returns.
                query = query.ConsumeLine();
            }
            return table;
        }
    }


}
