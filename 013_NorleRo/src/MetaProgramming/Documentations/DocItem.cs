/*
 * Defines the content pieces a documentation token can hold: a generic value holder with string
 * and string-list forms, a table of string rows, and headers, where a type-reference header
 * carries a full type name.
 */
namespace NorleRo.MetaProgramming.Documentations;

public class DocItem
{
    public class Item<T> : DocItem, NorleRo.Interfaces.IHasValue<T>
    {
        public T Value { get; set; }
    }
    public class String : Item<string>
    {
        public String(string value)
        {
            Value = value;
        }
    }
    public class List : Item<List<string>>
    {
        public bool IsSingleLine = false;
    }
    

    public class Table : DocItem
    {
        public int ColumnCount;
        public List<string[]> Rows;
    }
    public string CSS = "";

    public class Header : DocItem
    {
        public string Name { get; set; }
        public class TypeRef : Header
        {
            public string FullName;
        }

    }
}
