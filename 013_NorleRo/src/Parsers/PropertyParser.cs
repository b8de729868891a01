/*
 * Reads, through reflection helpers, the public properties of an object that match a search type.
 * Each value is paired with its PropertyInfo, and only non-null values are kept.
 */
using System.Reflection;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace NorleRo.Parsers
{

	public class PropertyResult
	{
		public static PropertyResult<TSearchType> Set<TSearchType>(TSearchType value, PropertyInfo info)
		{
			return new PropertyResult<TSearchType>(info, value);
		}

		public object Value { get; }
		/// <summary>
		/// The untyped result reports the property's declaring type, while the generic subclass
		/// reports TSearchType. The base Value is set only by the public two-argument constructor;
		/// the generic result keeps its value in its own Value.
		/// </summary>
		public virtual Type PropertyType => PropertyInfo.DeclaringType!;
		public PropertyInfo PropertyInfo { get; }

		public PropertyResult(PropertyInfo propertyInfo, object value) : this(propertyInfo)
		{
			Value = value;
		}

		protected PropertyResult(PropertyInfo propertyInfo)
		{
			PropertyInfo = propertyInfo;
		}
	}


	public class PropertyResult<TSearchType> : PropertyResult, IHasValue<TSearchType>
	{
		public PropertyResult(PropertyInfo propertyInfo, TSearchType property) : base(propertyInfo)
		{
			Value = property;
		}

		public TSearchType Value { get; private set; }
		public override Type PropertyType => typeof(TSearchType);
	}

	public class PropertyParser
	{
		public List<PropertyResult<TSearchType>> ParsePublicProperties<TSearchType>(object instance)
		{
			return
				instance.GetType()
				.GetPublicProperties<TSearchType>()
				.Select(prop =>
				{
					// An unreadable property gets a default result. The null filter drops that
					// result for reference types but not for value types, so an unreadable int
					// property is kept with value 0.
					return prop.TryGetValue<TSearchType>(instance, out var Value) ?
													PropertyResult.Set(Value, prop)
													: new PropertyResult<TSearchType>(prop, default(TSearchType)!);
				})
				.Where(res => res.Value != null)
				.ToList();
		}

	}

}
