/*
 * Flattens a SimpleNode tree into NodeStruct records, depth-first, with each parent listed before
 * its children. Every node takes the next ID from the generator and its value's text as name. Its
 * Parent is its parent's new ID, or the given ParentID for the top node. The out dictionary maps
 * each new ID back to the original value.
 */
using System;
using System.Collections.Generic;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
        public static class SimpleNodeLegacyExtension
        {
                public static List<NodeStruct> ConvertToNodeStruct<TValue>(
                        this SimpleNode<TValue> node,
                        int                     ParentID,
                        Func<TValue, string>    toString,
                        IDGenerator             idGenerator,
                        out Dictionary<int, TValue> createdIds)
                {
                        var createdIDs = new Dictionary<int, TValue>();
                        var structured = new List<NodeStruct>();

                        var entry = new NodeStruct(idGenerator.Next, toString(node.Value), ParentID);
                        
                        // Dictionary.Add throws if the generator repeats an ID.
                        createdIDs.Add(entry.ID, node.Value);
                        structured.Add(entry);

                        foreach (var child in node.Childs)
                        {
                                structured.AddRange(child.ConvertToNodeStruct(entry.ID, toString, idGenerator, out var childResult));
                                createdIDs = createdIDs.Merge(childResult);
                        }

                        createdIds = createdIDs;
                        return structured;
                }
        }
}
