/*
 * StringSimilarityTree splits identifiers at underscores and capital letters and merges the parts
 * into a prefix tree. Names that share leading parts share nodes. A node where a full input ends
 * keeps that input in Owner, and Index numbers nodes in creation order. TextWidthNormalizer pads
 * between two strings so that together they reach a reference line's length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Linq;

namespace NorleRo.StringFormating
{
	public class StringSimilarityTree 
	{
		

		public record node(string Name, int Index)
		{
			public Dictionary<string, node> childs = new();
			public Optional<string> Owner = new();
		}

		public node[] Build(string[] list)
		{
			if (list.Empty()) return Array.Empty<node>();

			Dictionary<string, node> root = new();
			
			int index = 0;
			// Duplicates and empty strings are dropped before any node is built.
			foreach (var elem in list.Distinct())
			{
				if (elem == "") continue;
				// Example: "OrderItem_count" splits to "Order", "Item", "count". The lookbehind
				// stops a split before a leading capital.
				var parsedArr = SplitUnderScores(elem).Select(SplitCamelCase).Flatten().ToArray();

				var startKey = parsedArr[0];
				var parent = root.ReturnOrSet(startKey, () => new(startKey, index++));

				foreach (var key in parsedArr.Skip(1))
				{
					// Each part descends one level, so "OrderItem" and "OrderLine" share the
					// "Order" node.
					parent = parent.childs.ReturnOrSet(key, () => new(key,index++));
				}

				parent.Owner.Value = elem;
			}

			return cleanup(root.Values);
		}

		int maxIndex(node first, node second) => first.Index > second.Index ? first.Index : second.Index;

		node flatten(node node)
		{
			if (node.childs.Count == 0) return node;

			return node;
		}

		node[] cleanup(ICollection<node> parsed) => parsed.Select(flatten).ToArray();

		static string[] SplitUnderScores(string input) => input.Split('_');
		static string[] SplitCamelCase(string input) => Regex.Split(input, @"(?<!^)(?=[A-Z])");
	}

	public class TextWidthNormalizer
	{
		public char Padding { get; set; } = ' ';
		public int MaxLength;
		public TextWidthNormalizer(string MaxLine)
		{
			MaxLength = MaxLine.Length;
		}

		public string Pad(string first,string second)
		{
			var spacing = MaxLength - (first.Length + second.Length);
			// Example: MaxLength 10 with "ab" and "cd" inserts 6 padding characters. Inputs that
			// already fill or exceed the width are joined with nothing between.
			if (spacing <= 0) return first + second;

			return first + new String(Padding, spacing) + second;
		}
		public string Pad(string second) => Pad("", second);
		 
	}
}
