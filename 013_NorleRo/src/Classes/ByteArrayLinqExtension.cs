/*
 * Collection-style helpers for ByteArray that work directly on its span or memory, so they avoid
 * boxing the struct through IEnumerable<byte>. Slicing helpers funnel into ByteArray.Slice, which
 * keeps out-of-range requests from throwing. Equality, scanning and the 00/FF checks read the
 * bytes without changing them.
 */
using System.Linq;

using NorleRo.Classes.DataArray;

namespace NorleRo.Classes;

public static class ByteArrayLinqExtension
{
	public static byte[] ToArray( this ByteArray self )
	{
		return self.data.ToArray( );
	}
	/// <summary>
	/// Every step concatenates into a freshly allocated buffer, so bytes already gathered are
	/// copied again on each item.
	/// </summary>
	public static ByteArray FlattenArray( this IEnumerable<ByteArray> self )
	{
		ByteArray result = new ByteArray( 0 );
		foreach( ByteArray item in self )
		{
			result = result.Concat( item );
		}
		return result;
	}

	public static ByteArray Concat( this ByteArray self, ByteArray other )
	{
		return ByteArray.Concat( self, other );
	}

	public static byte Last( this ByteArray self )
	{
		return self[self.Length - 1];
	}

	/// <summary>
	/// Both indices are inclusive: SliceTo(2, 4) returns three bytes. A high index below the low
	/// one gives an empty array.
	/// </summary>
	public static ByteArray SliceTo( this ByteArray self, int lowIndex, int highIndex )
	{
		if( highIndex < lowIndex )
		{
			return new ByteArray( 0 );
		}
		return self.Slice( lowIndex, highIndex - lowIndex + 1 );
	}

	/// <summary>
	/// When count covers the whole array, the same array is returned rather than a copy.
	/// </summary>
	public static ByteArray Take( this ByteArray self, int count )
	{
		if( count >= self.Length )
		{
			return self;
		}

		return self.Slice( 0, count );
	}

	public static ByteArray Last( this ByteArray self, int count )
	{
		return self.Skip( self.Length - count );
	}

	public static ByteArray SkipLast( this ByteArray self, int count )
	{
		if( count > self.Length )
		{
			return new ByteArray( 0 );
		}

		return self.Slice( 0, self.Length - count );
	}

	/// <summary>
	/// Skipping exactly Length bytes ends in SliceTo(Length, Length - 1), which is empty.
	/// </summary>
	public static ByteArray Skip( this ByteArray self, int count )
	{
		if( count > self.Length )
		{
			return new ByteArray( 0 );
		}

		return self.SliceTo( count, self.Length - 1 );
	}

	/// <summary>
	/// Fills the new array from its last slot backwards while walking the source forwards.
	/// </summary>
	public static ByteArray Reverse( this ByteArray self )
	{
		byte[] arr = new byte[self.Length];
		int i = self.Length - 1;
		self.ForEach( b =>
		{
			arr[i--] = b;
		} );
		return new ByteArray( arr );
	}

	public static ByteArrayEqualityResult AnalyzeEquality( this ByteArray self, ByteArray other )
	{
		return new ByteArrayEqualityResult( self, other );
	}

	public static bool SequenceEqual( this ByteArray self, ByteArray other )
	{
		return self.Span.SequenceEqual( other.Span );
	}

	public static bool SequenceEqual( this ByteArray self, ByteArray other, out ByteArrayEqualityResult result )
	{
		result = self.AnalyzeEquality( other );
		return result.IsEqual;
	}

	/// <summary>
	/// One instance shared by every call to All00 and AllFF.
	/// </summary>
	static Fast00OrFFCheck fastByteCheck = new Fast00OrFFCheck( 512 );

	public static bool All00( this ByteArray self )
	{
		return fastByteCheck.All00( self );
	}

	public static bool AllFF( this ByteArray self )
	{
		return fastByteCheck.AllFF( self );
	}

	public static bool ZeroOrFF( this ByteArray self )
	{
		return self.AllFF( ) || self.All00( );
	}

	/// <summary>
	/// Stops at the first byte that fails the predicate. An empty array gives true.
	/// </summary>
	public static bool All( this ByteArray self, Predicate<byte> predicate )
	{
		return !self.Any( p => !predicate( p ) );
	}

	public static bool Any( this ByteArray self, Predicate<byte> predicate )
	{
		var span = self.data.Span;
		for( int i = 0; i < span.Length; i++ )
		{
			byte value = span[i];
			if( predicate( value ) )
			{
				return true;
			}
		}
		return false;
	}

	public static void ForEach( this ByteArray self, Action<byte> action )
	{
		var span = self.data.Span;
		for( int i = 0; i < span.Length; i++ )
		{
			byte value = span[i];
			action( value );
		}
	}

	/// <summary>
	/// Iterates a snapshot copy, so the deferred sequence does not depend on the struct's span once
	/// enumeration starts.
	/// </summary>
	public static IEnumerable<TResult> Select<TResult>
		( this ByteArray self, Func<byte, TResult> selector
		)
	{
		foreach( var value in self.data.ToArray( ) )
		{
			yield return selector( value );
		}
	}
}
