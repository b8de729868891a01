/*
 * Builds a tree of page nodes for a data item from a pivot string such as "-5 2". The pages are
 * listed and, depending on the item's page alignment, pre-grouped. Each batch size then groups
 * them into PageRange parent nodes, and the result is flattened into parent-linked nodes for Tree.
 * The last parsed pivot and its raw text are kept, so NoChanges can tell whether a new string
 * would give the same tree.
 */
using Serilog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using DallaDex.Data;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DevUI.UserControls.ReadData
{
    //----------------------------------------------------------------
    //	PageTreeAlgorithm
    //	---------
    //		Create a Tree of all pages for a given memory value
    //----------------------------------------------------------------
    public class PageTreeAlgorithm
    {
        // -------------------------------------------------------
        // possible Batch commands for DETAIL View
        //
        private record batchCommand(bool Descending, List<int> Pivot);

        /// <summary>
        /// Splits on spaces after trimming. Any leading run of '-' marks descending, and a token
        /// that is not an integer counts as 1, so "-5 x" gives descending with pivot [5, 1].
        /// </summary>
        private batchCommand parseBatchInput(string input)
        {
            input = input.Trim(' ');
            bool descending = input.StartsWith('-');
            if (descending)
                input = input.TrimStart('-');
            var batchNodelist = input.Split(
                        ' ',
                        StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                    .Select(i =>
                    {
                        return int.TryParse(i, out var numChunk) ? numChunk : 1;
                    })
                    .ToList();

            return new batchCommand(descending, batchNodelist);
        }

        /// <summary>
        /// Holds the last pivot used by BatchNodes. It starts empty and ascending, with
        /// currentInput empty, so NoChanges("") is true before any build.
        /// </summary>
        private batchCommand currentBatch = new batchCommand(false,[]);
        private string currentInput = "";


        public bool NoChanges(string batchinput)
        {
            if (batchinput == currentInput)
                return true;
            // Strings with the same numbers but different spacing, such as "5 2" and " 5  2",
            // count as unchanged.
            var batch = parseBatchInput(batchinput);
            return currentBatch.Descending == batch.Descending && currentBatch.Pivot.SequenceEqual(batch.Pivot);
        }

        // -------------------------------------------------------
        // Simple batch and batch with command
        //
        public Tree<Page> BatchNodes(IDataContent content, string batchInput)
        {
            // An empty item returns an empty tree and leaves the stored pivot as it was.
            if (content.Value == 0)
                return new Tree<Page>();

            var pages = toPages(content);
            currentInput = batchInput;
            // An empty string means the single batch size 1, which leaves the pages ungrouped.
            currentBatch = batchInput != ""
                                    ? parseBatchInput(batchInput)
                                    : new batchCommand(false, [1]);

            
            var nodes = batchNodes(currentBatch.Pivot, pages);
            // Descending order is expressed only through Index: the nodes get -1, -2, -3 in list
            // order.
            if (currentBatch.Descending == true)
            {
                int count = 0;
                nodes.ForEach(n => n.Index = --count);
            }

            return nodes.AsTree();
        }

        List<NodeStruct<Page>> batchNodes(List<int> batchlist, List<Page> allPages)
        {
            // Create a list to store the batch amounts and split it with the batchStep steps
            var splits = allPages
                            .Select(p => new SimpleNode<Page>(p))
                            .AsEnumerable();
            
            // forearch would alter the batchlist after the last batch, so we clone it first
            var list = batchlist.ToList();
            // Each pass takes one size from the copy and wraps the current layer into groups of
            // that size. A size of 1 or less stops all further grouping. A size above the layer
            // count is cut down to that count, so the whole layer fits in one group.
            while (list.Count > 0)
            {
                var batch = list.Pop();
                if (batch <= 1)
                    break;

                if (batch> splits.Count()) 
                    batch = splits.Count();
                splits = batchStep(batch, splits);
                if (splits.Any() == false)
                    break;

            }
            return setIds(splits, Tree.RootID);
            
        }

        /// <summary>
        /// Flattens depth-first: each node is added before its children, which take its page ID as
        /// their parent ID. Top-level nodes hang under Tree.RootID.
        /// </summary>
        List<NodeStruct<Page>> setIds(IEnumerable<SimpleNode<Page>> nodes, int parentID)
        {
            var list = new List<NodeStruct<Page>>();
            foreach (var node in nodes)
            {
                var thisNode = new NodeStruct<Page>(node.Value.ID, parentID, node.Value);
                list.Add(thisNode);

                if (node.Childs.Any())
                    list.AddRange(setIds(node.Childs, thisNode.ID));
            }

            return list;

        }

        List<SimpleNode<Page>> batchStep(int batch, IEnumerable<SimpleNode<Page>> lastnodes)
        {
            var splits = lastnodes.Batch(batch, addRemainder: true);
            var layer = new List<SimpleNode<Page>>();
            foreach (var splitgroup in splits)
            {
                // A lone node is passed through unwrapped, so no range is made for a single child.
                if (splitgroup.Count() == 1)
                    layer.Add(splitgroup.First());
                else
                {
                    var startSearch = splitgroup.Min(r => r.Value.PageNumber);
                    var maxSearch = splitgroup.Max(p => p.Value.PageNumber);
                    var search = startSearch;
                    int maxjump = 1;
                    // A group ending in a PageRange takes that range's MaxPage as its end and adds
                    // nothing. Otherwise the end page itself is counted, so pages 0 to 4 give
                    // PageRange(0, 5).
                    if (splitgroup.Any(p => p.Value is PageRange))
                    {
                        var last = splitgroup.Last().Value;
                        if (last is PageRange lr)
                        {
                            maxSearch = lr.MaxPage;
                            maxjump = 0;
                        }
                    }

                    var pageRange = new PageRange(search, maxSearch - search + maxjump);
                    var thisNode = new SimpleNode<Page>(pageRange)
                    {
                        Childs = splitgroup.ToList(),
                    };

                    layer.Add(thisNode);
                }

            }
            return layer;

        }

        List<Page> toPages(IDataContent content)
        {
            var maxPage = content.NormalizeToPages();

            // Create TreeNodes for all pages
            var alignment = content.Alignment as IPageAlignment;  
            // MinAmountPages takes precedence over BlockSize, and the chosen value must exceed 1
            // for the pages to be pre-grouped.
            var introSplit = 1;
            if (alignment.MinAmountPages > 1)
                introSplit = alignment.MinAmountPages;
            else if (alignment.BlockSize > 1)
                introSplit = alignment.BlockSize;

            // Create a list of all pages
            var list = Enumerable.Range(0, maxPage)
                            .Select(p => new Page(p))
                            .ToList();

            if (introSplit > 1)
            {
                // Create a list of all leaves
                var leaves = list
                            .Select(p => new SimpleNode<Page>(p))
                            .AsEnumerable();

                // Only the group values are kept. With 8 pages and a block size of 4, the list
                // becomes PageRange(0, 4) and PageRange(4, 4), and later batches group these
                // ranges instead of single pages.
                leaves = batchStep(introSplit, leaves);
                return leaves.SelectValues().ToList();
            }
            return list;
        }
    }
}
