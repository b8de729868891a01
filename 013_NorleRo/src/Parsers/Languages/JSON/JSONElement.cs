/*
 * Models parsed JSON as a tree: a Root node whose nodes are named fields holding text or integer
 * data, objects holding a list of child nodes, or arrays holding either plain data values or
 * objects. Parse hands the string to the ParseJsonElement extension, together with the caller's
 * argument expression captured by CallerArgumentExpression.
 */
using System.Runtime.CompilerServices;

using NorleRo.Interfaces;

namespace NorleRo.Parsers.Languages.JSON
{
    //Abstract Syntax Tree for JSON element
    public class JSONElement
    {
       /// <summary>
       /// Parses a string into a JSONElement
       /// </summary>
        public static JSONElement Parse(string json, [CallerArgumentExpression(nameof(json))] string name = "")
            => json.ParseJsonElement(name);

        public required Node Root { get; set; }

        public class Item 
        {

        }
        public class Data : Item
        {
            public class Text: _data<string> { }
            public class Number : _data<int> { }

            /// <summary>
            /// Shared base for both value kinds, so a field can hold a Text carrying a string or a
            /// Number carrying an int.
            /// </summary>
            public class _data<T> : Data , IHasValue<T>
            {
                public T Value { get; set; }
            }
        }
        /// <summary>
        /// Either an object, a dataField or an array
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("{Name}")]
        public class Node : Item, IHasName
        {
            public required string Name { get; set; }
        }

        public class DataField : Node
        {
            /// <summary>
            /// Each overload wraps the raw value in the matching Data kind; Create("a", 5) yields a
            /// field whose Value is a Data.Number holding 5.
            /// </summary>
            public static DataField Create(string Name, string Value) => new DataField() { Name = Name, Value = new Data.Text() { Value = Value } };
            public static DataField Create(string Name, int Value) => new DataField() { Name = Name, Value = new Data.Number() { Value = Value } };
            public Data Value { get; set; }
        };
        public class Object : Node
        {
            public List<Node> Fields = new List<Node>();
        }
        public abstract class Array : Node
        {
            /// <summary>
            /// With the class abstract and its constructor protected, an array can only be built as
            /// one of the two nested kinds, Values or Objects.
            /// </summary>
            protected Array() { }

            public class Values : Array
            {
                public List<Data> Items = new();
            }
            public class Objects : Array
            {
                public List<Object> Items = new();
            }
        }
    }
}
