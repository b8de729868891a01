/*
 * Hands out sequential integer IDs: each read of Next returns the current value and then advances
 * it by one, while Current only reads it.
 */
using NorleRo.Extensions;

namespace NorleRo.Interfaces
{
	public class IDGenerator
	{
		public IDGenerator() : this(1)
		{
		}
		public IDGenerator(int startSeed)
		{
			id = startSeed;
		}
		protected virtual int id { get; set; } = 1;
		public virtual int Next => id++;
		public int Current => id;
	}


	public class NamespaceObject : INamespace
	{
		public required int ID { get; init; }
		public IDGenerator IDGen { get; } = new IDGenerator();

	}

}
