/*
 * Models an HTML element as a source block whose items are text, nested HTML elements or other
 * source blocks.
 */
namespace NorleRo.Parsers
{
	public class HTMLBlock : SourceBlock
	{
		public bool IsSingle;
		public string Attributes;
		public class Item { }
		public class Text : Item { }
		public class Nested : Item
		{
			public required HTMLBlock HTML;
		}
		public class Other : Item
		{
			public required SourceBlock Source;
		}
	}
}
