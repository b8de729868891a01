using DevUI.Formating;
using DevUI.GUI_Elements;
using System;
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;


namespace DevUI.Bindings
{
    /// <summary>
    /// These provide filters to reduce the amount of visible nodes.
    /// <br/>
    /// The Hidden is suitable to hide the entire node, where as the <see cref="TreeColumnCheckboxHandle"/> provides potentially more control.
    /// </summary>
    public class TreeViewDefinition
    {
        /// <summary>
        /// Cached Nodes that are hidden.
        /// </summary>
        public SelectionEditor HiddenNodes { get; } = new();
        /// <summary>
        /// Cached Nodes that are collapsed.
        /// </summary>
        public SelectionEditor CollapsedSelection { get; } = new();

        /// <summary>
        /// Configured function using the cached list.
        /// </summary>
        public Predicate<IHasID> ShowNodePredicate = (IHasID id) => true;

        /// <summary>
        /// The column information with entries of type. These describe the columns visually and holds a function to generate the string to be displayed.
        /// </summary>
        public List<TreeColumnNew> Columns = new();

        /// <summary>
        /// Adds a CheckBox Column, used to selectively filter nodes.
        /// </summary>
        /// <returns></returns>
        public TreeColumnCheckboxHandle AddCheckboxCollumn(Selection? initChecked = null)
        {
            // A null start selection becomes an empty one, so the checkbox column always has a
            // selection to edit.
            initChecked ??= Selection.Empty;
            var colHandle = new TreeColumnCheckboxHandle(initChecked);
            // Columns are shown in the order they are added, so call order decides column
            // position.
            Columns.Add(colHandle);
            return colHandle;
        }
        /// <summary>
        /// Adds a simple column of type <see cref="TreeColumnHandle"/>
        /// </summary>
        public TreeColumnHandle AddColumn(string name, int ColumnWidth, TextProvider<IHasID> contentProvider)
        {
            // Sets the width after creation; the overload without width leaves it at 0.
            var col = AddColumn(name, contentProvider);
            col.Width = ColumnWidth;
            return col;
        }

        /// <inheritdoc cref="AddColumn(string, int, TextProvider{IHasID})"/>
        public TreeColumnHandle AddColumn(string name, TextProvider<IHasID> contentProvider)
        {
            var col = new TreeColumnHandle()
            {
            };
            // The name is written into the handle's changeable value rather than passed to a
            // constructor.
            col.ColumnName.Value = name;
            col.SetContentProvider(contentProvider);
            Columns.Add(col);
            return col;
        }
    }



    public abstract class TreeColumnNew : IHasName
    {
        protected TreeColumnNew()
        {
        }

        /// <summary>
        /// Defaults to a no-op so callers can request a row update before a view has hooked this
        /// up.
        /// </summary>
        internal Action<IHasID> requestupdate = (id) => { };
        private int width = 0;

        public abstract string Name { get; }

        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
    }
}
