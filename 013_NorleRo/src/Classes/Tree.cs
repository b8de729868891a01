/*
 * Parent-linked trees kept as flat node lists. The untyped Tree constructor calls validate
 * repeatedly, and each pass drops nodes whose parent ID matches no node. Passes stop once one
 * drops no node that others name as parent, so orphaned branches are pruned level by level.
 * Tree<TContent> and NullableTree hold typed nodes without that check, and TreeExtensions converts
 * between the forms by copying nodes with new payloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes
{
	[DebuggerDisplay("{Data.Count} Nodes")]
	public class Tree : IEnumerable<NodeStruct>
	{
		public static Tree Empty { get; } = new();
		public int Count => Data.Count;

		private List<NodeStruct> Data = new ();
		/// <summary>
		/// Every Tree reads this shared field during validation, so changing it changes which
		/// parent ID counts as top level for trees built afterwards.
		/// </summary>
		public static int RootID = 0;
		
		public Tree() : this(new List<NodeStruct>()) {}

		public Tree(IEnumerable<NodeStruct> data)
		{
			bool done;
			// Example: nodes 5 (parent 9) and 6 (parent 5), with no node 9. The first pass drops
			// 5, and because 5 is a parent it repeats. The second pass drops 6.
			do (data, done) = validate(data);
			while (!done);
			
			Data = data.ToList();
		}

		private (IEnumerable<NodeStruct>, bool) validate(IEnumerable<NodeStruct> data)
		{
			var done = true;
			
			
			var parents = data
			              .Select(d => d.Parent)
			              .AsSelection();
			
			var notIncluded = parents
			                  .Filter(data.AsSelection());
			
			// ToList runs the filter, which sets done, before the tuple reads it. A lazy sequence
			// here would return done still true.
			var besidesRootData = data
			                       .Where(node =>
			                              {
				                              // Drops nodes whose parent is in the missing set (top
				                              // nodes hang under RootID, which no node needs to
				                              // carry); when such a node is itself a parent,
				                              // another pass is needed for its children.
				                              if (node.Parent != RootID && notIncluded.Contains(node.Parent))
				                              {
					                              if (parents.Contains(node))
						                              done = false;
					                              return false;
				                              }
					                              
				                              return true;
			                              })
			                       .ToList();

			return (besidesRootData, done);
		}

		public static Tree<TContent> CreateFrom<TContent>(IEnumerable<NodeStruct> nodeStructs, Func<NodeStruct, TContent> transformFunc)
			=> nodeStructs.Select(node => new NodeStruct<TContent>(node, transformFunc(node))).AsTree();

		public IEnumerator<NodeStruct> GetEnumerator() => Data.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public IEntry Get(IHasID id) {
			// Unknown IDs give DeviceConfigEntry.Empty instead of null.
			return Data.TryGetID(id, out var node) ? node : DeviceConfigEntry.Empty;
		}
	}


	public class Tree<TContent> : IEnumerable<NodeStruct<TContent>>
	{
		public IEnumerable<NodeStruct<TContent>> Data;

		public Tree() : this(new List<NodeStruct<TContent>>()) { }

		public Tree(IEnumerable<NodeStruct<TContent>> data) => Data = data;

		public IEnumerator<NodeStruct<TContent>> GetEnumerator() => Data.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
	

	public class NullableTree<TContent> : IEnumerable<NullableNode<TContent>>
	{
		public IEnumerable<NullableNode<TContent>> Data;

		public NullableTree(IEnumerable<NullableNode<TContent>> data) => Data = data.ToList();

		public IEnumerator<NullableNode<TContent>> GetEnumerator() => Data.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public static class TreeExtensions
	{
		public static Tree<TContent> AsTree<TContent>(this IEnumerable<NodeStruct<TContent>> self)
			=> new Tree<TContent>(self);

		public static Tree AsTree<TContent>(this IEnumerable<NodeStruct<IEntry<TContent>>> self)
			=> new(self.Select(node => TransformContent(node, c => c)));
		
		public static Tree AsTree(this IEnumerable<NodeStruct<IEntry>> self)
			=> new(self);

		public static NodeStruct<TNew> TransformContent<TOld, TNew>(this NodeStruct<TOld> self, TNew content)
			=> new (self, content);

		public static NodeStruct<TNew> TransformContent<TOld, TNew>(this NodeStruct<TOld> self, Func<TOld, TNew> contentfunc)
			=> new (self, contentfunc(self.Value));

		public static Tree<TNew> TransformContent<TOld, TNew>(this Tree<TOld> self, Func<TOld, TNew> contentfunc)
			=> new (self.Select(node => node.TransformContent(c => contentfunc(c))));
	}
}
