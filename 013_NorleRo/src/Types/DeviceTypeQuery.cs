using NorleRo.Attributes;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;

/* ********** Device Type Hierarchy Formatter classes **********
 * Goal is to parse the DeviceCategory attributes into a hierarchal string representation of the DeviceTypes.
 */

namespace NorleRo.Types;

/// <summary>
/// Static queries over DRANOVEXDeviceType, all served from a lookup built once from the enum's
/// attributes when the class is first used.
/// </summary>
public static class DeviceTypeQuery
{
	/// <summary>
	/// Extracts the names of the enums, wrapped in a comma delimited string
	/// </summary>
	public static string Friendly(IEnumerable<DRANOVEXDeviceType> self)
	{
		return string.Join(", ", self);
	}

	/// <summary>
	/// Source of DevCat attributes, cached into object form for queries
	/// </summary>
	private static Dictionary<DRANOVEXDeviceType, ParsedDeviceType> typeLookup { get; } = parseCategories();

	/// <summary>
	/// Maps the DeviceCategory attributes into lists of DRANOVEXDevCat
	/// </summary>
	private static Dictionary<DRANOVEXDeviceType, ParsedDeviceType> parseCategories()
	{
		Dictionary<DRANOVEXDeviceType, ParsedDeviceType> result = [];
		// Every enum value gets an entry, so GetName and GetDeviceCategories never miss for a
		// declared value; an undeclared numeric value throws KeyNotFoundException.
		foreach (var type in Enums.GetValues<DRANOVEXDeviceType>())
		{
			//Split the type name into its words
			var name = $"{type}".Split("_");

			//Get the display name, otherwise generate from type name
			var displayed = type.GetEnumAttr<DisplayAttribute, DRANOVEXDeviceType>();
			// Without a Display attribute, underscores become spaces, e.g. SOME_RF_DEVICE gives
			// "SOME RF DEVICE".
			var displayName = displayed != null
				? displayed.Name
				: string.Join(" ", name);

			//Get the device category attribute
			var attrCats = type.GetCustomAttributes<DRANOVEXDeviceType>()
				.SelectType<DeviceCategoryAttribute>()
				.FirstOrDefault();

			//Copy the categories of the attribute into a list
			var categories = attrCats != null
				? attrCats.Categories.ToList()
				: [];

			// Add throws on a repeated key, so enum members sharing one numeric value would fail
			// the static initialiser.
			result.Add(type, new ParsedDeviceType(type, displayName, categories, categories.Any()));
		}
		return result;
	}




	/// <summary>
	/// IsDefined is true only when the type carries at least one category; the category list is
	/// ordered from broadest to deepest level.
	/// </summary>
	private record ParsedDeviceType(DRANOVEXDeviceType type, string Name, List<DRANOVEXDevCat> Categories, bool IsDefined) : IHasName;

	/// <summary>
	/// Store for Categories
	/// </summary>
	private class _node
	{
		//Properties of the node 
		public DRANOVEXDevCat category;
		public List<ParsedDeviceType> types = [];

		//Properties connecting this node to the tree
		public List<_node> nodes = [];

		/// <summary>
		/// Recursive function to append categories organized as a tree
		/// </summary>
		/// <param name="level">Depth of the category used to split the types</param>
		public void SetInner(int level)
		{
			//Split the list on the number of categories beyond the level
			//Types without a category at this level will be this nodes types
			//Other types will be attached to a node with the category at this level as the name
			types.SplitOnPredicate(
			t => t.Categories.Count > level,
			out var children,
			out var current);
			// This node keeps only the types whose category path ends at this level; the rest move
			// down into child nodes.
			this.types = current.ToList();

			// Children are grouped by the category at this depth; the Count > level split above
			// guarantees the index exists.
			foreach (var baseType in children.GroupBy(l => l.Categories[level]))
			{
				nodes.Add(new _node()
				{
					category = baseType.Key,
					types = [.. baseType],
				});
			}
			// Recursion stops when no type has a category beyond the current level, because nodes
			// stays empty.
			foreach (var node in nodes) node.SetInner(level + 1);
		}


		public override string ToString()
		{
			//Construct a string to represent this object
			if (category == DRANOVEXDevCat.Control || category == DRANOVEXDevCat.Other)
			{
				//If this is a control, return without recursion
				return string.Join(", ", types.Select(t => t.type));
			}
			//If this node has children, convert it to a node statement
			else if (nodes.Any())
			{
				// Leaf children are shown compactly as "Category [A,B]" rather than recursing.
				if (nodes.All(n => !n.nodes.Any()))
				{
					//If every node has no child nodes, construct a node types statement
					return ($"{category} " + $"[{string.Join(",", nodes.Select(n => n.category))}]");
				}
				return $"{category} " + string.Join(", ", nodes);
			}

			//Otherwise, its empty, just list the names
			else return string.Join(", ", types.Select(t => t.Name));
		}
	}


	#region Query API

	public static string GetName(this DRANOVEXDeviceType type) => typeLookup[type].Name;

	/// <summary>
	/// The low byte of the type number: the type within its class (Release_Transmitter 0x0304 is type 4).
	/// </summary>
	public static byte JustType(this DRANOVEXDeviceType type) => (byte)((int)type & 0xFF);

	/// <summary>
	/// The second byte of the type number: the device class (Release_Transmitter 0x0304 is class 3).
	/// </summary>
	public static byte JustClass(this DRANOVEXDeviceType type) => (byte)(((int)type >> 8) & 0xFF);

	/// <summary>
	/// True for the UNDEFINED placeholder type.
	/// </summary>
	public static bool IsUndefined(this DRANOVEXDeviceType type) => type == DRANOVEXDeviceType.UNDEFINED;

	/// <summary>
	/// True for a declared type that carries at least one category.
	/// </summary>
	public static bool IsDefined(this DRANOVEXDeviceType type) => typeLookup.TryGetValue(type, out var parsed) && parsed.IsDefined;

	/// <summary>
	/// Tensor form of DevCat attribute
	/// </summary>
	public static List<DRANOVEXDevCat> GetDeviceCategories(this DRANOVEXDeviceType type) => typeLookup[type].Categories;


	/// <summary>
	/// Returns types that carry at least one of the given categories at any level; an empty input
	/// returns nothing.
	/// </summary>
	public static List<DRANOVEXDeviceType> FindOrMatches(IEnumerable<DRANOVEXDevCat> OrMatch)
	{
		//Result: If members of 'orMatch' are found on the hierarchy on a single path, the 'type' property is added
		List<DRANOVEXDeviceType> result = [];

		foreach (var (type, devcats) in typeLookup.Values.Select(v => (v.type, v.Categories)))
		{
			if (devcats.Intersect(OrMatch).Any())
			{
				result.Add(type);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns types whose category list contains every given category; an empty input matches
	/// every type.
	/// </summary>
	public static List<DRANOVEXDeviceType> FindAndMatches(IEnumerable<DRANOVEXDevCat> andMatch)
	{
		//AndMatch must contain all subcategories in a path
		Predicate<IEnumerable<DRANOVEXDevCat>> Finder = finder =>	andMatch.All(c => finder.Contains(c));

		List<DRANOVEXDeviceType> result = new List<DRANOVEXDeviceType>();
		foreach (var (type, devcats) in typeLookup.Values.Select(v => (v.type, v.Categories)))
		{
			if (Finder(devcats))
			{
				result.Add(type);
			}
		}
		return result;
	}

	/// <summary>
	/// Tries the raw value first, then the value with each device class in the upper byte; e.g.
	/// class 2 with value 5 tries 0x205.
	/// </summary>
	public static bool TryFindType(int value, out DRANOVEXDeviceType type)
	{
		type = Enums.GetEmumValue<DRANOVEXDeviceType>(value);
		// Zero stands for no match, so a type whose own value is zero can never be found.
		if (type == DRANOVEXDeviceType.UNDEFINED)
		{
			foreach (int c in Enums.GetValues(typeof(DRANOVEXDeviceClass)))
			{
				var typeNumber = (c << 8) | value;
				type = Enums.GetEmumValue<DRANOVEXDeviceType>(typeNumber);
				if (type != DRANOVEXDeviceType.UNDEFINED)
				{
					return true;
				}
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// A_LINK_MANAGER is listed twice, so a count of this array is not a count of distinct types.
	/// </summary>
	public static readonly DRANOVEXDeviceType[] VirtualTypes =
	[
		DRANOVEXDeviceType.SOME_COLLAR_DEVICE,
		DRANOVEXDeviceType.SOME_RF_DEVICE,
		DRANOVEXDeviceType.SOME_BLE_DEVICE,
		DRANOVEXDeviceType.SOME_MOTION_DEVICE,
		DRANOVEXDeviceType.A_LINK_MANAGER,
		DRANOVEXDeviceType.A_LINK_MANAGER
	];
}
#endregion
