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
        /// Each pass replaces nodes with their parents. Nodes at the root are dropped. It stops
        /// once one node is left, or when a pass does not shrink the count. Empty input gives an
        /// empty node.
        /// </summary>
        public static Node<T> GetFolderTree<T>(IEnumerable<T> input, Func<T,FilePath> locationGetter)
        {
            var nodes = input.Select(i => new Node<T>() { Folder = locationGetter(i), Value = i }).ToArray();   
            int prevTop = nodes.Length;
            while (nodes.Any())
            {
                // Groups by the parent folder's path, so different folders with the same name
                // stay apart.
                nodes = nodes.SplitOnPredicate(node => node.Folder.ParentFolder.HasValue, out var rootNodes)
                    .GroupBy(node => node.Folder.ParentFolder.Value.Location.Path)
                    .Select(group => new Node<T>() {
                        Folder = group.First().Folder.ParentFolder!.Value, 
                        Childs = group.ToList()}
                    )
                    .ToArray();

                if (nodes.Length == 1 || prevTop <= nodes.Length)
                    return nodes[0];             
                prevTop = nodes.Length;
            }
            return new Node<T>();            
        }
    }      

}
