/*
 * Reads single values from an XML file with XmlDocument. TryGetNode takes the first element with a
 * tag anywhere in the document, and the extension methods pair it with an attribute lookup or the
 * element's text. A missing file leaves the document empty, so every lookup returns false.
 */
using System.Xml;

namespace NorleRo.Parsers
{
	public class XMLValueExtractor
	{
		XmlDocument doc = new XmlDocument();
		public XMLValueExtractor(string path)
		{
			if (File.Exists(path))
				doc.Load(path);
		}
		public bool TryGetNode(string tag, out XmlNode node)
		{
			node = null;
			var nodeList = doc.GetElementsByTagName(tag);
			if (nodeList.Count > 0) node = nodeList[0];
			return node != null;
		}
		public bool TryGetAtribute(XmlNode node, string tag, out string data)
		{
			data = node.Attributes[tag]?.Value;
			return data != null;
		}

	}

	public static class XMLValueExtractorExtensions
	{

		public static bool TryGetNodeAttribute(this XMLValueExtractor self, string tag, string attributeTag, out string value)
		{
			value = null;
			return self.TryGetNode(tag, out var node)
				&& self.TryGetAtribute(node, attributeTag, out value);
		}

		/// <summary>
		/// An element's own Value is null, so its text comes from its first child. For
		/// &lt;a&gt;hi&lt;/a&gt; that gives 'hi', while an element whose first child is another
		/// element yields false.
		/// </summary>
		public static bool TryGetNodeValue(this XMLValueExtractor self, string tag, out string value)
		{
			value = null;
			if (self.TryGetNode(tag, out var node))
			{
				value = node.Value;
				if (value == null && node.HasChildNodes)
					value = node.FirstChild.Value;
			}
			return value != null;
		}
	}

}
