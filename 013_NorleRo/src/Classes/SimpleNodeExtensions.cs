/*
 * Queries and rendering for SimpleNode trees, all done by recursion over Childs. FindNodes and
 * GetLeaves walk depth-first, visiting a node before its descendants and children in list order.
 * GetPaths lists every root-to-leaf path. The PrintTree overloads all end in a TreePrinter set up
 * from a padding string and a text function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes
{
	public static class SimpleNodeExtensions
	{
		public static IEnumerable<TValue> FindValues<TValue>(this SimpleNode<TValue> root, 
		                                                     System.Predicate<TValue> finder) =>
			IHasValueSelectorExtensions.SelectValues(root.FindNodes(f => finder(f.Value)));
		
		/// <summary>
		/// Pre-order search: a node is tested before its children, and every match is returned,
		/// including nested ones.
		/// </summary>
		public static List<SimpleNode<TValue>> FindNodes<TValue>(this SimpleNode<TValue> root, 
		                                                     System.Predicate<SimpleNode<TValue>> finder)
		{
			var matching = new List<SimpleNode<TValue>>();

			if (finder(root))
				matching.Add(root);
            
			
			foreach (var child in root.Childs)
				matching.AddRange(child.FindNodes(finder));

			return matching;
		}
		
		/// <summary>
		/// Each leaf yields one path holding every node from the start down to it. Example: root A
		/// with leaf B and child C that has leaf D gives [A,B] and [A,C,D].
		/// </summary>
		private static List<IEnumerable<SimpleNode<TValue>>> getPaths<TValue>(
			this SimpleNode<TValue> self,
			IEnumerable<SimpleNode<TValue>> parents)
		{
			var paths = new List<IEnumerable<SimpleNode<TValue>>>();
			var pre = parents.Concat(self);
			
			if (self.Childs.Any())
			{
				foreach (var child in self.Childs)
					paths.AddRange(child.getPaths(pre));
			}
			else
				paths.Add(pre);

			return paths;
		}

		public static List<IEnumerable<SimpleNode<TValue>>> GetPaths<TValue>(this SimpleNode<TValue> self)
		{
			return self.getPaths(Array.Empty<SimpleNode<TValue>>());
		}
		
		
		public static SimpleNode<TValue> AddNodes<TValue>(this SimpleNode<TValue> self,
		                                                  params SimpleNode<TValue>[] childs)
		{
			self.Childs.AddRange(childs);
			return self;
		}

		/// <summary>
		/// Defaults to three spaces, unlike TreePrinter's own default of two.
		/// </summary>
		public static string PrintTree(this TextNode self, string padding = "   ") =>
			self.PrintTree(s => s, padding);
		
		public static string PrintTree<TValue>(this SimpleNode<TValue> self, 
			Func<TValue, string> text, 
			string               padding = "   ") 
			=> self.PrintTree(new TreePrinter<TValue>()
			            {
				            Padding = padding,
				            Print = node => text(node.Value)
			            });
		
		public static string PrintTree<TValue>(this SimpleNode<TValue> self, TreePrinter<TValue> printer) 
			=> printer.PrintTree(self);
		
		
		public static List<TValue> GetLeaves<TValue>(this SimpleNode<TValue> self)
		{
			var leaves = new List<TValue>();

			if (self.Childs.Empty())
				leaves.Add(self.Value);
			else
			{
				foreach (SimpleNode<TValue> child in self.Childs)
					leaves.AddRange(child.GetLeaves());
			}

			// Identical leaf values collapse to one entry, and a node without children returns its
			// own value.
			return leaves.Distinct().ToList();
		}
	}
}
