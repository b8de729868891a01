/*
 * Converts JSON text to and from the JSONElement tree. Reading parses with JsonDocument and walks
 * it recursively: objects become Object nodes whose string and number members are DataFields, and
 * arrays become Objects or Values lists by their first item. Values are kept only as text or
 * 32-bit integers. Writing dispatches on node type and streams the tree through a Utf8JsonWriter
 * as compact JSON.
 */
using System;
using System.Linq;
using System.Text.Json;

namespace NorleRo.Parsers.Languages.JSON
{
    public static class JsonElementExtensions
    {
        /// <summary>
        /// Each is created on first use and then shared by every call; the default Lazy&lt;T&gt;
        /// mode makes that creation thread-safe.
        /// </summary>
        static Lazy<JsonNodeWriter> writer = new Lazy<JsonNodeWriter>();
        static Lazy<JsonNodeReader> reader = new Lazy<JsonNodeReader>();

        public static string SerializeToJson(this JSONElement self, string rootName = "")
        {
            using var stream = new System.IO.MemoryStream();
            using var writerUtf8 = new Utf8JsonWriter(stream);
            writer.Value.Write(writerUtf8, self);
            // The writer buffers its output, and the using disposals run only after the return, so
            // without this the stream could still be empty when copied.
            writerUtf8.Flush();
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        public static JSONElement ParseJsonElement(this string input, string name = "")
        {
            return reader.Value.ParseString(input);
        }
    }

    public sealed class JsonNodeReader
    {
        public JSONElement ParseString(string input)
        {
            // Every value is copied out as a string or int while the tree is built, so nothing
            // refers to the document once it is disposed here.
            using var doc = JsonDocument.Parse(input);
            return new JSONElement() { Root = ParseNode(doc.RootElement) };
        }

        JSONElement.Node ParseNode(JsonElement element, string name = "")
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    {
                        var obj = new JSONElement.Object() { Name = name };
                        foreach (var prop in element.EnumerateObject())
                        {
                            // Only strings and numbers become leaf fields; objects and arrays
                            // recurse, and booleans and nulls reach the default case. {"n":5}
                            // gives DataField n holding Number 5.
                            var childNode = prop.Value.ValueKind is JsonValueKind.String or JsonValueKind.Number
                                ? new JSONElement.DataField { Name = prop.Name, Value = ParseDataField(prop.Value) }
                                : ParseNode(prop.Value);
                            // Recursive calls build nodes under the default empty name, so the
                            // property name is applied here to whatever node came back.
                            childNode.Name = prop.Name;
                            obj.Fields.Add(childNode);
                        }
                        return obj;
                    }

                case JsonValueKind.Array:
                    {
                        // The first item's kind decides the whole array; an empty array yields a
                        // default JsonElement of kind Undefined and so becomes an empty Values
                        // list.
                        var first = element.EnumerateArray().FirstOrDefault();
                        if (first.ValueKind == JsonValueKind.Object)
                        {
                            var objects = new JSONElement.Array.Objects { Name = name };
                            foreach (var item in element.EnumerateArray())
                            {
                                // Later items must be objects too; any other kind makes this cast
                                // throw InvalidCastException.
                                objects.Items.Add((JSONElement.Object)ParseNode(item));
                            }
                            return objects;
                        }
                        else
                        {
                            var values = new JSONElement.Array.Values { Name = name };
                            foreach (var item in element.EnumerateArray())
                            {
                                // For [1,"a"] this adds Number 1 and Text "a"; a boolean, null or
                                // nested array throws NotSupportedException.
                                values.Items.Add(ParseDataField(item));
                            }
                            return values;
                        }
                    }

                // A scalar root, and booleans and null outside an array, land here and become a
                // bare node named "PARSE ERROR" instead of raising.
                default:
                    return new JSONElement.Node { Name = "PARSE ERROR" };
            }
        }

        /// <summary>
        /// GetInt32 takes only integers within Int32 range, so 1.5 or 3000000000 raises
        /// FormatException; GetString cannot yield null because the kind is already String.
        /// </summary>
        JSONElement.Data ParseDataField(JsonElement element) => element.ValueKind switch
        {
            JsonValueKind.String => new JSONElement.Data.Text { Value = element.GetString()! },
            JsonValueKind.Number => new JSONElement.Data.Number { Value = element.GetInt32() },
            _ => throw new NotSupportedException($"Unsupported JSON value kind: {element.ValueKind}")
        };
    }


    public sealed class JsonNodeWriter
    {
        public void Write(Utf8JsonWriter writer, JSONElement data)
        {
            // Picks the overload for the root's runtime type; any other node, such as the fallback
            // node a scalar JSON root produces, writes nothing, so SerializeToJson returns an
            // empty string.
            Action writeProperty = data.Root switch
            {
                JSONElement.DataField d => () => Write(writer, d.Value),
                JSONElement.Array a => () => Write(writer, a),
                JSONElement.Object o => () => Write(writer, o),
                _ => () => { },
            };

            writeProperty();
        }

        public void Write(Utf8JsonWriter writer, JSONElement.Data data)
        {
            switch (data)
            {
                case JSONElement.Data.Text t:
                    writer.WriteStringValue(t.Value);
                    break;

                case JSONElement.Data.Number n:
                    writer.WriteNumberValue(n.Value);
                    break;
            }
        }

        public void Write(Utf8JsonWriter writer, JSONElement.Array arr)
        {
            writer.WriteStartArray();

            switch (arr)
            {
                case JSONElement.Array.Objects o:
                    foreach (var item in o.Items) Write(writer, item);
                    break;

                case JSONElement.Array.Values v:
                    foreach (var item in v.Items) Write(writer, item);
                    break;
            }

            writer.WriteEndArray();
        }

        public void Write(Utf8JsonWriter writer, JSONElement.Object node)
        {
            writer.WriteStartObject();

            foreach (var field in node.Fields)
            {
                // Each field's Name becomes its key, so {"a":1,"b":[{"c":"x"}]} parses and writes
                // back as the same text.
                writer.WritePropertyName(field.Name);

                switch (field)
                {
                    case JSONElement.Object o: Write(writer, o); break;
                    case JSONElement.Array a: Write(writer, a); break;
                    case JSONElement.DataField f: Write(writer, f.Value); break;
                }
            }

            writer.WriteEndObject();
        }
    }

}
