/*
 * Provides row and node types for tree views. TreeRow stores formatted column texts with a row ID.
 * EntryNode wraps an entry as a tree node. TreeRowNode copies a row's columns into a new list,
 * rebuilding FormatedBool cells from their boolean and passing every other cell through
 * FormatedString.Set.
 */
using DevUI.Formating;
using System.Diagnostics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Classes;

namespace DevUI.Bindings
{
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public class TreeRow : CompositeObject<FormatedString>, ITreeRow
    {
        /// <summary>
        /// has to be ID first since it has be an IHasId
        /// </summary>
        public TreeRow(int id, string oneValue) : base(Array.Empty<FormatedString>())
        {
            // The base starts with no columns, and then items is replaced by a list that holds
            // only oneValue.
            ID = id;
            this.items = new() { oneValue };
        }
        public TreeRow(int id, IEnumerable<FormatedString> columns) : base(columns)
        {
            ID = id;
        }
        /// <summary>
        /// Rows built without an ID keep the default ID 0.
        /// </summary>
        public TreeRow(params FormatedString[] columns) : base(columns)
        {
        }
        public TreeRow(IEnumerable<string> stringColumns) : base(stringColumns.Select(s => (FormatedString)s))
        {
        }

        private string GetDebuggerDisplay()
        {
            return string.Join(",", Columns);
        }

        void addColumn(string c)
        {
            items.Add(c);
        }

        public void Add(IEnumerable<string> columns) => columns.ForEach(addColumn);

        public List<FormatedString> Columns => items;
        public int ID { get; }


        /// <summary>
        /// Always reports no item and returns the default value.
        /// </summary>
        public bool HasItem<TItem>(out TItem item)
        {
            item = default(TItem);
            return false;
        }

        /// <summary>
        /// Ignores the item and returns this row unchanged.
        /// </summary>
        public TreeRow AddItem<TItem>(object sender, TItem item)
        {
            return this;
        }
    }
    public class EntryNode : Aga.Controls.Tree.Node, IEntry
    {
        /// <summary>
        /// Each access creates a new node for the tree's root ID.
        /// </summary>
        public static EntryNode Root => new EntryNode(Tree.RootID);
        readonly IEntry entry;

        public int ID => entry.ID;
        public string Name => entry.Name;

        /// <summary>
        /// Wraps a config entry whose name is the ID written as text.
        /// </summary>
        public EntryNode(int id) : this(new DeviceConfigEntry(id, $"{id}"))
        {
        }

        public EntryNode(IEntry entry)
        {
            this.entry = entry;
        }
    }

    public class TreeRowNode : Aga.Controls.Tree.Node, ITreeRow
    {
        /// <summary>
        /// Each access creates a fresh node with ID 0 and no columns list.
        /// </summary>
        public static TreeRowNode Root => new();

        ITreeRow row;

        public int ID { get; }
        public List<FormatedString> Columns { get; }

        public TreeRowNode(int id, ITreeRow row)
        {
            this.row = row;
            this.ID = id;
            Columns = row.Columns.Select(s =>
            {
                if (s is FormatedBool bv)
                    return new FormatedBool(bv.Value);
                return FormatedString.Set(s);
            }).ToList();
        }
        TreeRowNode() { }
        public TreeRowNode(NodeStruct<ITreeRow> rowStruct) : this(rowStruct.ID, rowStruct.Value)
        {

        }
    }
}
