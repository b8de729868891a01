/*
 * Converts trees of any content type into trees of ITreeRow and publishes them, together with a
 * header definition, as observables a tree view can consume. Each Push runs the tree through an
 * optional formatter, turns every node's content into a row using that node's ID, and emits the
 * result. The latest header and the latest tree are replayed to subscribers that arrive later.
 * TreeRowBinding is the variant whose content already is a row, so it passes content through
 * unchanged.
 */
using DevUI.Bindings;
using DevUI.GUI_Elements;
using System;
using System.Linq;
using System.Reactive.Subjects;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings
{
    public class TreeRowBinding : ObservableTreeBinding<ITreeRow>
    {
        public TreeRowBinding(TreeViewDefinition header) : base(header)
        {
        }

        public TreeRowBinding(TreeViewDefinition header, ITreeFormatProvider<ITreeRow>? formater = null) : base(header, formater)
        {
        }

        /// <summary>
        /// Identity mapping: the ID is not needed because the content is already a row.
        /// </summary>
        protected override ITreeRow TransfromContent(int id, ITreeRow content)
        {
            return content;
        }
    }
    public abstract class ObservableTreeBinding<TContent> : IObservableTreeBinding
    {
        protected abstract ITreeRow TransfromContent(int id, TContent content);

        /// <summary>
        /// Holds one value, so a view that subscribes after construction still gets the header set
        /// in the constructor or by the last UpdateHeader call.
        /// </summary>
        ISubject<TreeViewDefinition> headerSubject = new ReplaySubject<TreeViewDefinition>(1);
        public IObservable<TreeViewDefinition> TreeHeader => headerSubject;

        /// <summary>
        /// A plain subject keeps no history; views subscribe through latestTree, which replays the
        /// latest tree, including the init tree.
        /// </summary>
        protected Subject<Tree<ITreeRow>> treeSubject = new Subject<Tree<ITreeRow>>();
        private ReplaySubject<Tree<ITreeRow>> latestTree = new ReplaySubject<Tree<ITreeRow>>(1);
        public IObservable<Tree<ITreeRow>> Tree => latestTree;

        /// <summary>
        /// Identity defaults; both are replaced together only when a formatter is supplied.
        /// </summary>
        Func<Tree<TContent>, Tree<TContent>> treeFormatFunc = (tree) => tree;
        Func<TreeViewDefinition, TreeViewDefinition> headerFormatFunc = (a) => a;
        public ObservableTreeBinding(TreeViewDefinition header, ITreeFormatProvider<TContent>? formater = null)
        {
            if(formater is not null)
            {
                treeFormatFunc = formater.FormatTree;
                headerFormatFunc = formater.FormatHeader;
            }
            // The forwarding has to exist before any Push. The init constructor chains to this one
            // first, so its initial tree reaches latestTree and is replayed.
            treeSubject.Subscribe(latestTree);
            // Runs after the formatter is assigned, so even the first header goes through
            // FormatHeader.
            UpdateHeader(header);
        }
        public ObservableTreeBinding(TreeViewDefinition header,Tree<TContent> init, ITreeFormatProvider<TContent>? formater = null) : this(header, formater)
        {
            Push(init);
        }

        public void UpdateHeader(TreeViewDefinition header)
        {
            headerSubject.OnNext(
                headerFormatFunc(header)
            );
        }

        public void Push(Tree<TContent> pushedContent)
        {
            treeSubject.OnNext(transfromTree(pushedContent));
        }

        private Tree<ITreeRow> transfromTree(Tree<TContent> pushedContent)
        {
            // Formatting is applied to the TContent tree before conversion, so the formatter sees
            // the original content. Each node's own ID is handed to TransfromContent, so a
            // subclass can build rows that depend on it.
            return treeFormatFunc(pushedContent).Select( node => node.TransformContent(c => TransfromContent(node.ID, c))).AsTree();
        }
        NodeStruct<ITreeRow> transformNode(NodeStruct<TContent> node) => node.TransformContent(c => TransfromContent(node.ID, c));

    }
}

namespace DevUI.Bindings.TreeBindings
{
    public record ParameterTreeColumn(string Name, TextProvider<Parameter> Content) : IHasName
    {
        public static implicit operator ParameterTreeColumn((string, TextProvider<Parameter>) tuple) => new ParameterTreeColumn(tuple.Item1, tuple.Item2);
    }
}
