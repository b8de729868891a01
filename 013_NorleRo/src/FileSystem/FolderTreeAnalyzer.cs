using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorleRo.Generics;
using NorleRo.Linq;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    /// <summary>
    /// Builds a folder tree from items by grouping nodes under their parent folders, one level at a
    /// time.
    /// </summary>
    public static class FolderTreeAnalyzer
    {
        /// <summary>
        /// A node holding an item is a leaf. A node without one is a folder created while grouping.
        /// </summary>
        public class Node<T> : IOptional<T>
        {
            public Folder Folder { get; set; }

            public bool HasValue => Value != null;

            public T? Value { get; set; }

            public List<Node<T>> Childs = new(); 
            /// <summary>
            /// Converts the node first and then passes each converted child to childSetter, going
            /// depth first.
            /// </summary>
            public TConverted Convert<TConverted>(Func<Folder, TConverted> nodeConverter, Func<Folder, T, TConverted> childConverter, Action<TConverted,TConverted> childSetter)
            {
                var result = (HasValue) ? childConverter(Folder, Value!)
                                        : nodeConverter(Folder);
                foreach (var child in Childs)
                {
                    var subResult = child.Convert(nodeConverter, childConverter, childSetter);
                    childSetter(result, subResult);
                }

                return result;
            }

        }

        /// <summary>
        /// Each pass moves the deepest nodes that have a parent up to it, so nodes at different
        /// depths meet in their common folder. It stops once one folder node holds all, or hands
        /// back the nodes under a node without a folder when none can move up (different roots).
        /// Empty input gives an empty node.
        /// </summary>
        public static Node<T> GetFolderTree<T>(IEnumerable<T> input, Func<T,FilePath> locationGetter)
        {
            var nodes = input.Select(i => new Node<T>() { Folder = locationGetter(i), Value = i }).ToArray();   
            while (nodes.Any())
            {
                int depth = nodes.Where(node => node.Folder.ParentFolder.HasValue).Select(node => node.Folder.Location.Split().Length).DefaultIfEmpty().Max();
                // Groups by the folder's path, so different folders with the same name stay apart,
                // and a node already at a folder takes in the children of those reaching it.
                var next = nodes.Select(node => node.Folder.Location.Split().Length == depth && node.Folder.ParentFolder.HasValue(out var parent)
                        ? new Node<T>() { Folder = parent, Childs = { node } } : node)
                    .GroupBy(node => node.Folder.Location.Path)
                    .Select(group => group.Count() == 1 ? group.First() : new Node<T>() {
                        Folder = group.First().Folder, 
                        Childs = group.SelectMany(node => node.HasValue ? new List<Node<T>> { node } : node.Childs).ToList()}
                    )
                    .ToArray();

                if (next.SequenceEqual(nodes))
                    return new Node<T>() { Childs = nodes.ToList() };
                nodes = next;
                if (nodes.Length == 1 && !nodes[0].HasValue)
                    return nodes[0];             
            }
            return new Node<T>();            
        }
    }      

}
