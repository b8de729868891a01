/*
 * A base for column layouts: its constructor calls the abstract CreateDefinition, which each
 * subclass implements with AddColumn calls. Columns are appended to columns in the order those
 * calls are made. Because this runs from the base constructor, a subclass's own fields and
 * constructor body have not yet run at that point.
 */
using System.Collections.Generic;
using Aga.Controls.Tree.NodeControls;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements.TreeView.Refactor;

public abstract class TreeBindingRF 
{
    protected abstract void CreateDefinition();

    protected List<TreeColumnRF> columns = new();

    public TreeBindingRF()
    {
        CreateDefinition();
    }


    protected TreeColumnRF AddColumn(string name)
    {
        var column = new TreeColumnRF().Named(name);
        columns.Add(column);

        return column;
    }

    protected TreeColumnRF AddColumn(string name, out SelectionEditor checkboxes) 
    {
        var column = new TreeColumnRF().Named(name);
        // This variant gives the column a new SelectionEditor and returns it through out, so the
        // caller can use the checkbox selection straight away.
        column.Binding.CheckBoxes = IOptional.Set(new SelectionEditor());
        checkboxes = column.Binding.CheckBoxes.Value;
        columns.Add(column);

        return column;
    }
}
