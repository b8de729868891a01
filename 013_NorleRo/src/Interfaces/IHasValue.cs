/*
 * Static factories on the non-generic interface wrap either a fixed value or a getter in a
 * Property, and a generic-argument lookup is delegated to the reflection helpers.
 */
using NorleRo.Classes;


namespace NorleRo.Interfaces
{
	public interface IHasValue
	{
		public static IHasValue<TType> Just<TType>(TType value)
		{
			return new Property<TType>(value);
		}
		public static IHasValue<TType> Return<TType>(Getter<TType> value)
		{
			return new Property<TType>(value);
		}

		public static bool TryGetGenericArgument(Type t, out Type valueType)
		{
			return Reflexion.TypesExtensions.TryGetGenericArgument(t, out valueType!);
		}
	}

}
