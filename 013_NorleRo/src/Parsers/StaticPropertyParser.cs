/*
 * Collects the values of static properties that hold TStaticPropType. This works either for a
 * configured class, whose values are cached on first use, or for any type passed to Parse,
 * optionally including nested types. The named variant looks up those cached values by their Name.
 */
using System.Reflection;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace NorleRo.Parsers
{
	public class StaticPropertyParser
	{
	}
	public class StaticPropertyParser_Named<TClass> : StaticPropertyParser<TClass> where TClass : IHasName
	{
		public StaticPropertyParser_Named() : base(typeof(TClass))
		{

		}


		/// <summary>
		/// Returns true at the first element whose Name equals name exactly. On a miss it returns
		/// false, and item is left as the last element scanned, or as default if there are none.
		/// </summary>
		public bool Search(string name, out TClass item)
		{
			item = default!;
			foreach (var definedItem in DefinedElements)
			{
				item = definedItem;
				if (definedItem.Name == name)
					return true;
			}
			return false;
		}

	}

	public class StaticPropertyParser<TStaticPropType>
	{

		List<TStaticPropType>? defined = null;


		public bool Recursive { get; set; }
		protected Type classType = typeof(TStaticPropType);

		public StaticPropertyParser(Type type)
		{
			classType = type;           
		}
        public StaticPropertyParser() : this(typeof(TStaticPropType))
        {
        }

        /// <summary>
        /// Each call scans again by reflection, adding each nested type's values after the type's
        /// own values.
        /// </summary>
        public List<TStaticPropType> Parse(Type Static, bool recursive = false)
		{
			var defined = Static.GetStaticPropertyValues<TStaticPropType>().ToList();

			if (recursive)
				foreach (var type in Static.GetNestedTypes())
					defined.AddRange(Parse(type, recursive));

			return defined;
		}

		public List<TStaticPropType> DefinedElements
		{
			get
			{
				// The values are read from classType once, on first access, and the same list is
				// returned after that, so later changes to the static properties are not seen.
				defined ??= GetPropertyValues();
				return defined;
			}
		}

		public IEnumerable<(PropertyInfo, TStaticPropType)> GetProperties()
		{

			var info = classType.GetStaticProperties<TStaticPropType>();
			var props = classType.GetStaticPropertyValues<TStaticPropType>();

			// Zip pairs properties with values by position and stops at the shorter sequence, so
			// it depends on both helpers listing the properties in the same order.
			return info.Zip(props);
		}

		public List<TStaticPropType> GetPropertyValues()
		{
			return classType.GetStaticPropertyValues<TStaticPropType>().ToList();
		}



	}

}
