/*
 * Loads XML files into objects. TryParse runs one shared XMLObjectParser and reports any failure
 * or thrown exception as false, leaving obj at its default. Path gives a member's element route,
 * and Where gives a route that must exist under the matched element. NodeContainer gathers
 * childless child elements by name, and IXMLConstructor lets a type read its own element.
 */
using NorleRo.FileSystem;

namespace NorleRo.Parsers
{
	public class XMLObject
	{
		private static Lazy<XMLObjectParser> parser = new(new XMLObjectParser());

		public static bool TryParse<TObject>(FilePath xml, out TObject obj) where TObject : new()
		{
			obj = default;
			try
			{
				var result = parser.Value.Parse<TObject>(xml);
				if (result.Success)
					obj = result.Value;
				return result.Success;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public class NodeContainer : Dictionary<string, string> { }
		public abstract class _attribute : Attribute { }
		public sealed class Path : _attribute
		{
			public string[] Route { get; set; }
			public Path(params string[] relativePath)
			{
				Route = relativePath;
			}
		}
		public sealed class Where : _attribute
		{
			public string[] Route { get; set; }
			public Where(params string[] relativePath)
			{
				Route = relativePath;
			}
		}

		public interface IXMLConstructor
		{
			public void Init(System.Xml.Linq.XElement node);
		}
	}

}
