/*
 * Collects byte arrays in order. Flatten joins them into one array and keeps only that joined
 * array, so later Adds append after it and a second Flatten includes everything added so far.
 */
using System.Collections.Generic;

namespace NorleRo.Classes;

public class ByteArrayVector
{
	List<ByteArray> memory = new List<ByteArray>();
	public void Add(ByteArray array)
	{
		memory.Add(array);
	}

	public ByteArray Flatten()
	{
		ByteArray result = memory.FlattenArray();
		memory = new List<ByteArray>{ result };
		return result;
	}

	public IEnumerable<ByteArray> Values => memory;
}
