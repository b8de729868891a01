/*
 * A mutable tree in which each node holds a value and a list of its direct children. TextNode
 * specialises it for strings, and LinkedNode adds an optional parent reference. Trees are built by
 * appending to Childs, either directly or through the TextNode helpers.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes
{
        public class LinkedNode<TValue> : SimpleNode<TValue>
        {
                public Optional<SimpleNode<TValue>> Parent = new Optional<SimpleNode<TValue>>();
        }

        [DebuggerDisplay("{Value} : {Count} Childs")]
        public class SimpleNode<TValue> : IHasValue<TValue>
        {
                public TValue Value { get; set; }
                
                public List<SimpleNode<TValue>> Childs { get; set; } = new List<SimpleNode<TValue>>();

                /// <summary>
                /// Counts direct children only, not all descendants.
                /// </summary>
                public int Count => Childs.Count;

                public SimpleNode(TValue value) => Value = value;
                /// <summary>
                /// Used by subclasses such as LinkedNode, which leaves Value at its default.
                /// </summary>
                protected SimpleNode()
                { }
        }

        public class TextNode : SimpleNode<string>
        {
                public TextNode(string text) : base(text)
                { }

                public void AddChilds(params string[] childs) 
                        => Childs.AddRange(childs.Select(c => new TextNode(c)));
                
                public void Add(TextNode child) => Childs.Add(child);
        }

        public static class TextNodeExtensions
        {
                /// <summary>
                /// Returns the new child rather than self, so chained calls go one level deeper
                /// each time.
                /// </summary>
                public static TextNode AddChild(this TextNode self, string child)
                {
                        var node = new TextNode(child);
                        self.Add(node);
                        
                        return node;
                }
        }
}
