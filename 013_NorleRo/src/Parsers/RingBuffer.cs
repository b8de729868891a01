/*
 * Fixed-size circular buffer: once it is full, Add overwrites the oldest slot. Enumeration yields
 * items from oldest to newest and skips null slots.
 */
namespace NorleRo.Parsers
{
	public class RingBuffer<TValue> : IEnumerable<TValue>
	{
		private int currentIndex;
		private readonly TValue[] buffer;
		private readonly int size;
		public int CurrentIndes { get; private set; }

		public RingBuffer(int size)
		{
			this.size = size;
			buffer = new TValue[size];
		}

		public void Add(TValue value)
		{
			buffer[currentIndex] = value;
			// With size 3, adding a, b, c, d leaves d, b, c in the array and the index at 1, so
			// enumeration gives b, c, d. For value types, unfilled slots hold default values and
			// are yielded.
			currentIndex = (currentIndex + 1) % size;
		}
		public IEnumerator<TValue> GetEnumerator()
		{
			foreach (var buff in buffer.Skip(currentIndex))
				if (buff != null)
					yield return buff;

			foreach (var buff in buffer.Take(currentIndex))
				if (buff != null)
					yield return buff;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

}
