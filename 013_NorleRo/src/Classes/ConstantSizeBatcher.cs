/*
 * Groups a sequence into arrays of BatchSize items. Items 1 to 5 with BatchSize 2 give [1,2],
 * [3,4] and [5]. The final partial batch is kept only when AddRemainder is true, although an
 * exactly full last batch is kept either way. An empty input gives an empty list.
 */
using NorleRo.Classes.DataArray;

namespace NorleRo.Classes;

public class ConstantSizeBatcher
{
	public bool AddRemainder { get; init; } = true;

	public IEnumerable<IEnumerable<TType>>
		Batch<TType>( IEnumerable<TType> self, int BatchSize )
	{
		if( self.Any( ) == false )
		{
			return new List<IEnumerable<TType>>( );
		}
		List<IEnumerable<TType>> result = new List<IEnumerable<TType>>( );

		TType[] cache = new TType[BatchSize];
		int count = 0;
		// Hands the filled cache to the result and starts a new array, so earlier batches are
		// never overwritten.
		Action addBatch = ( ) =>
		{
			result.Add( cache );
			cache = new TType[BatchSize];
			count = 0;
		};
		foreach( var value in self )
		{
			if( count >= BatchSize )
			{
				addBatch( );
			}
			cache[count++] = value;
		}
		if( AddRemainder || count == BatchSize )
		{
			result.Add( cache.Take( count ) );
		}
		return result;
	}
}
