/*
 * Defines the contracts for a WinForms tree view. Rows expose an ID and formatted column texts. A
 * format provider rewrites both the tree and its header definition, and a binding pushes new
 * headers and trees as observables. Edit fields pair an input property with a stream of input
 * actions.
 */
using System.Windows.Forms;
using DevUI.Formating;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings;

public interface ITreeRow : IHasID {
    List<FormatedString> Columns { get; }
}

public interface ITreeFormatProvider<TContent> : IDisposable {
    Tree<TContent> FormatTree(Tree<TContent> tree);
    TreeViewDefinition FormatHeader(TreeViewDefinition header);
}

public interface IObservableTreeBinding {
    IObservable<TreeViewDefinition> TreeHeader { get; }
    IObservable<Tree<ITreeRow>> Tree { get; }
}

public interface IEditField : IScope {
    IDynamicProperty<FormatedString> Input { get;  }
    IObservable<InputAction> Control { get; }
}


public interface IFieldEditControl : IScope {
    /// <summary>
    /// The control is built through the supplied getter and returned typed as TControl.
    /// </summary>
    TControl ShowControl<TControl>(Getter<TControl> invokeContructor) where TControl : Control;
}
