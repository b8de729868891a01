/*
 * Converts ByteField instances to and from plain text, one "name - value" line per public field.
 * Writing reflects over the runtime type, while reading reflects over TByteField and fills a
 * freshly constructed instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Reflection;
using NorleRo.Types;
using NorleRo.Classes;
using Serilog;

namespace NorleRo.Analyzers.ByteFields
{
    public static partial class ByteFieldStringSerializer
    {
        /// <summary>
        /// Joins each public field as "name - value", one field per line.
        /// </summary>
        public static string Serialize(ByteField field)
        {
            // GetFields with no flags returns public fields only, so private members are not
            // written.
            var fields = field.GetType().GetFields().Select(f => (info: f, value: f.GetValue(field)));
            
            var serializedFields = "";

            foreach(var (info, value) in fields)
            {
                // A newline goes only between entries, so there is none at the end, and an
                // instance with no public fields gives an empty string.
                if(serializedFields.Length > 0)
                    serializedFields += Environment.NewLine;

                serializedFields += $"{info.Name} - {value}";
            }

            return serializedFields;
        }

        public static TByteField Deserialize<TByteField>(IEnumerable<string> lines) where TByteField : ByteField, new()
        {
            // Each line is split on every '-'; the first part is taken as the name and the second
            // as the value.
            var values = lines
                .Select(l => l.Split('-'))
                .Select(l => (field: l[0].Trim(), value: l[1].Trim()));

            var fields = typeof(TByteField).GetFields().AsDictionary(f => f.Name, f => f);

            var instance = new TByteField();

            foreach(var (field, value) in values)
            {
                // Names not found on TByteField are ignored, leaving that field as the
                // parameterless constructor set it.
                if(fields.TryGetValue(field, out FieldInfo? info))
                {
                    var parsedValue = deserializeValue(info, value);

                    info.SetValue(instance, parsedValue);
                }
            }

            return instance;
        }

        /// <summary>
        /// Reads the text Serialize wrote for a field back into the field's type; surrounding
        /// spaces are dropped.
        /// </summary>
        private static object? deserializeValue(FieldInfo info, string value)
        {
            var text = value.Trim();
            // A nullable field is parsed as its underlying type, so int? is read as int.
            var type = Nullable.GetUnderlyingType(info.FieldType) ?? info.FieldType;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            // Invariant culture makes parsing independent of the machine's locale settings.
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
