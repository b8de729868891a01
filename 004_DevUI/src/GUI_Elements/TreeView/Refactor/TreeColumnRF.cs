/*
 * One tree column bundles a display name, styling, a delegate from row ID to formatted text, an
 * editor and a click subject. The nested binding reads styling, editor and name from the column on
 * every access, so replacing them on the column shows through Binding. Only CheckBoxes is stored
 * in the binding itself.
 */
using System;

using System.Reactive.Subjects;
using DevUI.Formating;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements.TreeView.Refactor;

public class TreeColumnRF : Named, IClickHandler
{
    public IObservable<ClickEvent> RowClicked {get;} = new Subject<ClickEvent>();

    public TreeNodeStyling Styling {get;set;} = new();

    /// <summary>
    /// Every ID shows "not set" until a real provider is assigned.
    /// </summary>
    public TextProvider<int> Text {get;set;} = _ => "not set";
    public TextEditor Editor {get;set;} = new ();

    public TreeColumnRF() : base()
    {
        // Created after the base constructor so the binding always refers to this column.
        Binding = new binding(this);
    }


    internal binding Binding {get;}
    internal class binding(TreeColumnRF column) : IHasName
    {
        public TreeNodeStyling Styling => column.Styling;
        public IClickHandler? ClickHandler => column;
        public IOptional<SelectionEditor> CheckBoxes {get;set;} = IOptional.Empty<SelectionEditor>();
        public TextEditor Editor => column.Editor;
        public string Name => column.Name;
    }
}
