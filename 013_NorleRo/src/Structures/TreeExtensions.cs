/*
 * Wraps sequences of nodes as trees and rebuilds nodes with new content. Tree keeps whatever
 * sequence it is given, while NullableTree stores a list of its input. The extension methods turn
 * node sequences into trees and map each node's content to another type through the NodeStruct
 * constructor that takes an existing node and the new content.
 */
using System.Linq.Expressions;
using System.Collections;
using NorleRo.Interfaces;

namespace NorleRo.Structures
{

    public class Tree<TContent> : IEnumerable<NodeStruct<TContent>>
    {
        /// <summary>
        /// The sequence is stored as given, so a deferred query is evaluated again each time the
        /// tree is enumerated.
        /// </summary>
        public IEnumerable<NodeStruct<TContent>> Data;
        public Tree():this(new List<NodeStruct<TContent>>()) { }
        public Tree(IEnumerable<NodeStruct<TContent>> data)
        {
            Data = data;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public IEnumerator<NodeStruct<TContent>> GetEnumerator() => Data.GetEnumerator();
    }

    public class NullableTree<TContent> : IEnumerable<NullableNode<TContent>>
    {
        public IEnumerable<NullableNode<TContent>> Data;
        public NullableTree(IEnumerable<NullableNode<TContent>> data)
        {
            // ToList takes a snapshot, so later changes to the source sequence are not seen.
            Data = data.ToList();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public IEnumerator<NullableNode<TContent>> GetEnumerator() => Data.GetEnumerator();
    }

    public static class TreeExtensions
    {
        public static Tree<TContent> AsTree<TContent>(this IEnumerable<NodeStruct<TContent>> self)
            => new Tree<TContent>(self);

        /// <summary>
        /// Each node's content is re-typed from IEntry&lt;TContent&gt; to IEntry by an identity
        /// lambda, so the non-generic Tree receives nodes of IEntry.
        /// </summary>
        public static Tree AsTree<TContent>(this IEnumerable<NodeStruct<IEntry<TContent>>> self) 
            => new Tree(self.Select(node => node.TransformContent<IEntry<TContent>, IEntry>( (IEntry<TContent> c) => c)));

        public static Tree AsTree(this IEnumerable<NodeStruct<IEntry>> self) => new Tree(self);

        public static NodeStruct<TNew> TransformContent<TOld,TNew>(this NodeStruct<TOld> self,TNew content) =>
            new NodeStruct<TNew>(self, content);

        public static NodeStruct<TNew> TransformContent<TOld, TNew>(this NodeStruct<TOld> self, Func<TOld, TNew> contentfunc) =>
            new NodeStruct<TNew>(self , contentfunc(self.Value));

        public static Tree<TNew> TransformContent<TOld, TNew>(this Tree<TOld> self, Func<TOld, TNew> contentfunc) 
        {
            // The Select is deferred, so contentfunc runs again on every enumeration of the
            // returned tree.
            var trans = self.Select(node => node.TransformContent((TOld c) => contentfunc(c)));
            return new Tree<TNew>(trans);
        }
    }
}
