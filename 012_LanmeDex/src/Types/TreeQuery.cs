/*
 * Answers structural questions about a flat list of NodeStruct records linked by Parent IDs. The
 * constructor groups the nodes by Parent into a dictionary from parent ID to children, which
 * SubtreeOf, LeavesOf, IsParent and the parent-completion methods all read. The node list is kept
 * to map ID selections back to nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using NorleRo.Interfaces;
using NorleRo.Types;
using NorleRo.Structures;
using NorleRo.Extensions;

namespace LanmeDex.Types
{
    public static class TreeQueryExtensions
    {
        public static IEnumerable<NodeStruct> GetMissingParentNodes(this TreeQuery self,
                                                                    IEnumerable<IHasID> selection)
        {
            return self.GetMissingParents(selection.AsSelection());
        }
    }

    public sealed class TreeQuery
    {
        /// <summary>
        /// Keys are parent IDs and values are their direct children, so a node with no children has
        /// no entry.
        /// </summary>
        private Dictionary<int, List<NodeStruct>> parents;
        private List<NodeStruct> nodes;

        public Dictionary<int, Selection> Parents => this.parents.Cast(nodes => nodes.AsSelection());

        public TreeQuery(IEnumerable<NodeStruct> nodes)
        {
            this.parents = nodes.GroupBy(node => node.Parent).ToDictionary(group => group.Key, group => group.ToList());
            this.nodes = nodes.ToList();
        }

        public Selection SubtreeOf(int id, bool includeSelf = true)
        {
            Selection rt = new Selection();
            if (includeSelf) rt.Add(id);

            // A node without children ends the recursion and contributes only itself, or nothing
            // when includeSelf is false at the top call.
            if (!parents.TryGetValue(id, out List<NodeStruct> nodes)) return rt;

            foreach (NodeStruct subnode in nodes)
            {
                // Child subtrees always include their own root, so for 1→2→3, SubtreeOf(1, false)
                // gives {2, 3}.
                var sub = SubtreeOf(subnode.ID, true);
                rt = rt.Concat(sub);
            }
            return rt;
        }

        public IEnumerable<NodeStruct> GetMissingParents(Selection selection)
        {
            Selection missing = this.GetMissingParentSelection(selection);
            return this.nodes.ApplySelection(missing);
        }

        /// <summary>
        /// fixes the selection by adding missing parent entry id's.
        /// if there are missing items that could not be restored, selection is returned with no changes
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        public Selection GetMissingParentSelection(Selection selection)
        {
            Selection rt = new Selection();
            rt.Add(selection);
            // The loop is capped at the number of distinct parent IDs; each round adds the direct
            // parents of the IDs found in the previous round.
            int maxDepth = this.parents.Count();
            int counter = 0;
            Selection parentsOfSelection = rt;
            do
            {
                parentsOfSelection = _directParents(parentsOfSelection);
                rt.Add(parentsOfSelection);
                counter++;
            } while (parentsOfSelection.NotEmpty && (counter < maxDepth));


            if (counter < maxDepth)
            {
                // success
                return rt;
            }
            else
            {
                return selection;
            }
        }

        /// <summary>
        /// Looks up the nodes for the given IDs and returns their Parent IDs as a selection.
        /// </summary>
        private Selection _directParents(Selection selection)
            => this.nodes.ApplySelection(selection).Select(n => n.Parent).AsSelection();


        public bool IsParent(int id) => this.parents.ContainsKey(id);
        /// <summary>
        /// Throws KeyNotFoundException when no node has Tree.RootID as its parent.
        /// </summary>
        public bool IsTopNode(int id) => this.parents[Tree.RootID].AsSelection().Contains(id);

        public Selection ParentNodes
        {
            get
            {
                return this.parents.Keys.AsSelection();
            }
        }

        /// <summary>
        /// Returns only the direct children of id, one level deep, or Selection.Empty when id has
        /// none.
        /// </summary>
        public Selection LeavesOf(int id)
        {
            if (this.parents.TryGetValue(id, out List<NodeStruct> childList))
                return childList.AsSelection();
            else
                return Selection.Empty;
        }

        public Selection Leaves => this.nodes.AsSelection().Filter(this.ParentNodes);
    }
}
