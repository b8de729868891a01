/*
 * Builds a parameter tree view with a name column, optional checkbox and hex ID columns, and two
 * caller-defined content columns. It keeps a set of ignored parameters in step with clicks,
 * checkboxes and collapsed nodes. ParameterTreeViewConfiguration holds the fonts and flags;
 * BindTree assembles a TreeViewDefinition, wraps it in a ParameterTreeViewBinding and binds it to
 * the given view. Cell text is looked up in a parameter tree built from all known parameters, and
 * ignored parameters are drawn in IgnoredFont with IgnoredString. The ignored selection is a field
 * of the configuration, so every binding created by one instance shares it.
 */
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using LanmeDex.Types;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.Bindings.TreeBindings
{
    public class ParameterTreeViewBinding : TreeViewBinding
    {
        readonly TreeColumnHandle firstColumn;
        readonly TreeColumnHandle secondColumn;
        public IObservable<ClickEvent> FirstColumnClicked{ get; init; }
        public IObservable<ClickEvent> SecondColumnClicked{ get; init; }



        public IDynamicProperty<Selection> IgnoredParameter { get; init; } = new Changeable<Selection>(new());
        ParameterTree allParameterTree { get; } = new ParameterTree(); 
        public ParameterTreeViewBinding(TreeViewDefinition definition,ITreeView view, TreeColumnHandle firstColumn, TreeColumnHandle secondColumn) : base(definition,view)
        {
            this.firstColumn = firstColumn;
            this.secondColumn = secondColumn;

            FirstColumnClicked = firstColumn.AsClickEvent();
            SecondColumnClicked = secondColumn.AsClickEvent();
        }

        /// <summary>
        /// The edit panel is shown in the first column. Messages from the editor are written into
        /// the second column's cell for param, and the final callback redraws that row.
        /// </summary>
        public TreeEditFieldHandle EditParameter(IHasID param)
        {
            return new TreeEditFieldHandle(param, firstColumn.DisplayPanel, (FormatedString msg) => secondColumn.Write(param, msg), () => {
                RefreshRow(param);
            });

        }
    }
    public class ParameterTreeViewConfiguration : IParameterTreeConfiguration
    {
        public bool EnableSelections { get; init; }
        public bool ShowParameterID { get; init; }
        public enum FormatContext 
        {
            Node,
            Title,
        }
        /// <summary>
        /// The argument is not used; every context currently gets DefaultFont.
        /// </summary>
        public FontFormat GetFormatting(FormatContext formating) => DefaultFont;

        public ICanChange<Selection> IgnoredParameter => ignored;

        public FontFormat DefaultFont { get; init; }
        public FontFormat IgnoredFont { get; init; }
        public string IgnoredString { get; init; } = "";

        /// <summary>
        /// Shared by all bindings this instance creates and by every cell provider below, so
        /// ignoring a parameter in one view affects how each of them renders it.
        /// </summary>
        SelectionEditor ignored = new();

        /// <summary>
        /// Built once per configuration from all known parameters; getNode resolves cell IDs
        /// against it.
        /// </summary>
        ParameterTree allParameterTree { get; } = new ParameterTreeQuery().FromParameter(ParameterLookup.All);
        public ParameterTreeViewConfiguration()
        {
            DefaultFont = FontCreator.Create(FontFamilies.Segoe, 9);
            IgnoredFont = DefaultFont.Colored(System.Drawing.Color.Gray);
        }

        /// <summary>
        /// Wraps a parameter text provider so that it can be used with plain IDs. An ignored ID
        /// shows IgnoredString in IgnoredFont instead of its content. An ID that is not found in
        /// the parameter tree gets an empty cell rather than a call to Content.
        /// </summary>
        TextProvider<IHasID> setContent(TextProvider<Parameter> Content) => (IHasID id) =>
        {
            if (isIgnored(id))
                return IgnoredString.Formatted(IgnoredFont);
            var node = getNode(id);
            if (node.HasValue)
                return Content(node.Value);
            return "";
        };
        /// <summary>
        /// Unlike setContent, this does not check HasValue. It reads Name from whatever entry
        /// getNode returns, including the empty entry for unknown IDs.
        /// </summary>
        FormatedString getName(IHasID id)
        {
            var node = getNode(id);
            var value = node.Name;
            if (isIgnored(id))
                return value.Formatted(IgnoredFont);

            return value.Formatted(GetFormatting(FormatContext.Node));
        }
        /// <summary>
        /// Hook for subclasses, called after all columns and subscriptions exist and before the
        /// view is bound. The returned definition is the one passed to tree.Bind, while the binding
        /// keeps the one built in BindTree.
        /// </summary>
        protected virtual TreeViewDefinition editDefintion(TreeViewDefinition def)
        {
            return def;
        }

        /// <summary>
        /// Integrates an parameter tree, that uses the configuration set in the instance beeing called.
        /// </summary>
        public ParameterTreeViewBinding BindTree(ITreeView tree, ParameterTreeColumn firstColumn, ParameterTreeColumn secondColumn)
        {
            DisposableComposite bindDispose = new();

            var treeDefinition = new TreeViewDefinition();
            var nameCol = treeDefinition.AddColumn("Parameter Name", getName);
            if (EnableSelections)
            {
                // Starts with every parameter checked, meaning nothing is ignored. Checkboxes are
                // drawn only on parameter nodes, not on group nodes.
                var checkboxColumn = treeDefinition.AddCheckboxCollumn(ParameterLookup.All.AsSelection());
                checkboxColumn.ShowCheckboxPredicate = ParameterLookup.IsParameter;
                var connection = addSelectionLogic(checkboxColumn, treeDefinition, ignored);
                connection.DisposeWith(bindDispose);
            }
            if (ShowParameterID)
            {
                
                // X2 pads to at least two uppercase hex digits: a parameter value of 10 gives
                // "[0x0A]", and 300 gives "[0x12C]".
                TextProvider<Parameter> idHex = (Parameter p) =>
                {
                    var value = $"[0x{p.Definition.Parameter:X2}]";
                    return value.Formatted(GetFormatting(FormatContext.Node));
                };
                var idColumn = treeDefinition.AddColumn("ID", 90, setContent(idHex));
                // Clicking an ID cell toggles whether that parameter is ignored.
                if (EnableSelections)
                    idColumn.AsClickEvent().Subscribe(toogleSelection).DisposeWith(bindDispose);
            }
                
            var firstParamColumn = treeDefinition.AddColumn(firstColumn.Name, 220, setContent(firstColumn.Content));
            var secondParamColumn = treeDefinition.AddColumn(secondColumn.Name, setContent(secondColumn.Content));



            // The exposed property reads the shared ignored selection, and assigning it replaces
            // the whole selection.
            var binding = new ParameterTreeViewBinding(treeDefinition,tree, firstParamColumn, secondParamColumn)
            {
                IgnoredParameter = ignored.AsDynamicProperty((Selection updated) => ignored.Set(updated))
            }.Named("writeParamTree");

            if (EnableSelections)
            {
                // Every change to the ignored set redraws all content, because the fonts and texts
                // of ignored rows depend on it.
                var ignooreRemover = ignored.Subscribe(_ => binding.RefreshContent());

                var messageSelection = Disposables.Collect(
                    firstParamColumn.AsClickEvent().Subscribe(id => {
                        if (ParameterLookup.IsParameter(id) && isIgnored(id))
                            ignored.Remove(id);
                    }),
                    nameCol.AsClickEvent()
                        .Subscribe(toogleSelection)
                    );
                Disposables.Collect(messageSelection, ignooreRemover).DisposeWith(bindDispose);
            }

            treeDefinition = editDefintion(treeDefinition);

            // Disposing the returned binding tears down every subscription made here as well as
            // the view binding.
            bindDispose.DisposeWith(binding);
            tree.Bind(binding, treeDefinition).DisposeWith(binding);



            return binding;
        }

        /// <summary>
        /// Links the ignored set both ways with the checkbox column and the collapsed state.
        /// Ignoring a parameter unchecks it, and un-ignoring checks it; checking or unchecking does
        /// the reverse. Collapsing a node ignores its whole subtree, node included, and expanding
        /// un-ignores it. For example, collapsing A with children B and C adds {A, B, C} to
        /// ignored, and the first link then unchecks all three.
        /// </summary>
        private IDisposable addSelectionLogic(TreeColumnCheckboxHandle checkboxColumn, TreeViewDefinition treeDefinition, SelectionEditor ignored)
        {
            // Expands every node to its whole subtree, the node itself included.
            Func<Selection, Selection> childIds = nodes => Selection.Flatten(nodes.Select(node => ParameterTreeQuery.Query.SubtreeOf(node, includeSelf: true)).ToArray());

            var ignoredConnection = Disposables.Collect(
                // Update the checkbox column when modifying the ignored parameter editor.
                ignored.Added.Subscribe(checkboxColumn.CheckedSelection.Remove),
                ignored.Removed.Subscribe(checkboxColumn.CheckedSelection.Add)
            );

            var collapsingConnection = Disposables.Collect(
                // When collappsing a node, all its subnodes will appear as ignored parameters.
                treeDefinition.CollapsedSelection.Added.Select(childIds).Subscribe(ignored.Add),
                treeDefinition.CollapsedSelection.Removed.Select(childIds).Subscribe(ignored.Remove),

                // After changing the selection, it causes the nodes and checkboxes to be updated.
                checkboxColumn.CheckedSelection.Added.Subscribe(ignored.Remove),
                checkboxColumn.CheckedSelection.Removed.Subscribe(ignored.Add)
            );
            return Disposables.Collect(ignoredConnection, collapsingConnection);
        }

        /// <summary>
        /// Group nodes are never ignored: IDs that are not parameters are skipped.
        /// </summary>
        void toogleSelection(IHasID id)
        {
            if ( !ParameterLookup.IsParameter(id))
                return;
            if (isIgnored(id))
                ignored.Remove(id);
            else
                ignored.Add(id);
        }
        /// <summary>
        /// Always false when selections are disabled, so the ignored font and text apply only with
        /// EnableSelections set.
        /// </summary>
        bool isIgnored(IHasID id) => EnableSelections && ignored.IsSelected(id);
        /// <summary>
        /// Unknown IDs map to an empty entry instead of failing, so callers must check HasValue
        /// before using the value.
        /// </summary>
        INullableEntry<Parameter> getNode(IHasID id)
        {
            if (allParameterTree.TryGetID(id, out var node))
                return node;
            else return DeviceConfigEntry.Empty.AsNullable<Parameter>();
        }
    }

}
