/*
 * Splits a ByteArray into consecutive batchSize-byte segments taken through ByteArrayEnumerator.
 * The first overload also pads an unfinished remainder up to batchSize with the padding byte. The
 * second yields only what TryTake returns.
 */
using NorleRo.Classes.DataArray;

namespace NorleRo.Classes;

public static class BatcherExtensions
{
	public static IEnumerable<ByteArray> BatchArray(
		this ByteArray self,
		int batchSize,
		byte padding
	)
	{
		ByteArrayEnumerator iter = new ByteArrayEnumerator( self );
		while( iter.TryTake( batchSize, out var segment ) )
		{
			yield return segment;
		}

		// Reached once TryTake fails. A leftover shorter than batchSize is then padded rather than
		// dropped.
		if( !iter.Finished )
		{
			yield return iter.Remainder.Edit( ).Pad( batchSize, padding );
		}
	}

	public static IEnumerable<ByteArray> BatchArray(
		this ByteArray self,
		int batchSize
	)
	{
		ByteArrayEnumerator iter = new ByteArrayEnumerator( self );
		while( iter.TryTake( batchSize, out var segment ) )
		{
			yield return segment;
		}
	}
}
