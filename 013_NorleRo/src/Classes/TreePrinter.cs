/*
 * Renders trees as indented text, one line per node. TreePrinter<TValue> recurses through
 * SimpleNode children itself, adding Padding once per depth level. The non-generic TreePrinter
 * leaves recursion to its caller: Iterate calls the node printer, then the child printer for each
 * child one level deeper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorleRo.Classes
{
	public class TreePrinter<TValue>
	{
		public string Padding { get; set; } = "  ";

		public Func<SimpleNode<TValue>, string> Print { get; set; } = v => v.ToString()!;

		/// <summary>
		/// Applied once, to the root, before printing; children are not passed through it.
		/// </summary>
		public Func<SimpleNode<TValue>, SimpleNode<TValue>> Preprocessor { get; set; } = v => v;

		public Predicate<TValue> BreakCondition { get; set; } = _ => false;

		public string PrintTree(SimpleNode<TValue> self)
		{
			return printTree(Preprocessor(self), 0);
		}

		private string printTree(SimpleNode<TValue> self, int level = 0)
		{
			var text = Print(self);

			if (level > 0) text = padded(Padding, level) + text;

			// A node that meets the condition is still printed, but its children are skipped.
			if (BreakCondition(self.Value))
				return text;

			if (self.Childs.Any())
			{
				text += "\n";
				// Example with Padding of two spaces: root a, child b and grandchild c give "a\n
				// b\n    c".
				var children = self.Childs.Select(c => printTree(c, level + 1));
				text += String.Join("\n", children);
			}

			return text;
		}

		private string padded(string padding, int level)
		{
			var padStr = "";

			while (level-- > 0) padStr += padding;

			return padStr;
		}
	}

	// node => nodePrinter      => String
	//         childEnumerator  => Children
	//           child          => childPrinter => String
	public partial class TreePrinter
	{
		
		public string Padding { get; set; } = "  ";
		public int BaseIndentation { get; init; } = 0;
		
		public Action<TNode> Iterate<TNode, TChild>(
                        Action<TNode, int>                   nodePrinter,
                        Func<TNode, IEnumerable<TChild>>     childEnumerator,
                        Action<TNode, TChild, int>           childPrinter) 
		{
			void print(TNode node)
			{
				// Each call starts from BaseIndentation, so one returned action can print several
				// nodes independently.
				var indentation = BaseIndentation;
				printIndented(node, ref indentation);
			}

			// The node goes at the current indentation and each of its children one level deeper.
			void printIndented(TNode node, ref int indentation)
			{
				nodePrinter(node, indentation);
				indentation++;
				foreach (var child in childEnumerator(node))
					childPrinter(node, child, indentation);
				indentation--;
			}

			return print;
		}
		
		public Func<TNode, string> Create<TNode, TChild>(
			Func<TNode, string>            nodePrinter,
			Func<TNode, IEnumerable<TChild>>     childEnumerator,
			Func<TNode, TChild, string>          childPrinter) {
	
			string print(TNode node)
			{
				var lines = new List<string>();
				
				// Each child adds one line from childPrinter, one level deeper. Deeper levels
				// appear only if that text itself holds them.
				Iterate(
					(node, indentation) =>
					{
						lines.Add(padded(nodePrinter(node), indentation));
					},
					childEnumerator,
					(parent, child, indentation) =>
					{
						lines.Add(padded(childPrinter(parent, child), indentation));
					})(node);

				return String.Join("\n", lines);
			}

			return print;
		}

		private string padded(string word, int level)
		{
			var padStr = "";

			while (level-- > 0) padStr += Padding;

			return padStr + word;
		}
		
		
		public delegate void PrintAction<TValue>(int indentation, TValue value);
	}
}
