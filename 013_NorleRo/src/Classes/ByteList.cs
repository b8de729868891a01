/*
 * Growable byte list built on ListDecorator in which writing past the end pads the gap with
 * FillerByte instead of throwing. SetLength only ever grows the list, and the indexer, AddRange
 * and the Count setter all go through it. Implicit conversions to and from ByteArray copy the
 * bytes in each direction.
 */
using System.Diagnostics;
using System.Linq;
using static NorleRo.Classes.Marker;

namespace NorleRo.Classes;

[Serializable]
[DebuggerDisplay( "{DebuggerDisplay()}" )]
public class ByteList : ListDecorator<byte>
{
	/// <summary>
	/// Unlike the constructor, this pads with the given byte, 0xFF by default, because the padding
	/// is passed to SetLength explicitly.
	/// </summary>
	public static ByteList Create( int Length, byte padding = 0xFF )
	{
		ByteList list = new ByteList( 0 );
		list.SetLength( Length, padding );
		return list;
	}

	/// <summary>
	/// Writes each value the same way ByteArray.Create does, with gaps filled by FillerByte, which
	/// is 0 here.
	/// </summary>
	public static ByteList Create( params (int Start, int To, ByteArray value)[] values )
	{
		ByteList list = new ByteList( 0 );
		foreach( var value in values )
		{
			int length = value.To - value.Start;
			list.AddRange( value.Start, length, value.value );
		}
		return list;
	}

	public static ByteList Create( params int[] list )
	{
		return new ByteList( list.Select( i => (byte)i ).ToArray( ) );
	}

	/// <summary>
	/// Setting a smaller Count leaves the list unchanged, because SetLength only grows it.
	/// </summary>
	public new int Count { get => base.Count; set => this.SetLength( value ); }
	/// <summary>
	/// The constructor's padding runs before an object initializer assigns this, so new ByteList(5)
	/// { FillerByte = 0xFF } still starts with five zero bytes.
	/// </summary>
	public byte FillerByte { get; init; }

	public override byte this[ int index ]
	{
		get => base[index];
		set => setValue( index, value );
	}

	/// <summary>
	/// Writes min(value.Length, maxCount) bytes starting at startIndex. It extends the list first,
	/// and any bytes already past that range stay in place.
	/// </summary>
	public void AddRange( int startIndex, int maxCount, ByteArray value )
	{
		if( value.Length <= maxCount )
		{
			maxCount = value.Length;
		}
		int stopIndex = startIndex + maxCount;
		SetLength( stopIndex );
		int i = 0;
		for( int j = startIndex; j < stopIndex; j++ )
		{
			this[startIndex++] = value[i++];
		}
	}

	public ByteList( int length = 0 )
	{
		SetLength( length );
	}

	public ByteList( byte[] bytes )
	{
		AddRange( bytes );
	}

	public ByteList( IEnumerable<byte> bytes )
	{
		AddRange( bytes );
	}

	public ByteList Add( ByteArray value )
	{
		// Count == 0 ? 0 : Count is simply Count, so the value is appended at the current end.
		AddRange( Count == 0 ? 0 : Count, value );
		return this;
	}

	public ByteList AddRange( int startIndex, ByteArray value )
	{
		SetLength( startIndex + value.Length );
		value.ForEach( v => this[startIndex++] = v );
		return this;
	}

	/// <summary>
	/// A null padding falls back to FillerByte. A newLength at or below Count does nothing.
	/// </summary>
	public ByteList SetLength( int newLength, byte? padding = null )
	{
		padding ??= this.FillerByte;
		if( this.Count < newLength )
		{
			int fillCount = newLength - Count;
			if( fillCount > 0 )
			{
				this.AddRange( ( new byte[fillCount] ).Select( _ => padding.Value ) );
			}
		}
		return this;
	}

	/// <summary>
	/// Writing index 5 into a 2-byte list first adds filler at 2, 3 and 4, then stores the value at
	/// 5.
	/// </summary>
	private void setValue( int index, byte value )
	{
		if( index >= Count )
		{
			SetLength( index + 1 );
		}
		base[index] = value;
	}

	private string DebuggerDisplay( )
	{
		if( Count > 0 && Count < 10 )
		{
			return $"{ToString( )}";
		}
		return $"{Count} Byte Array";
	}

	public override string ToString( )
	{
		return $"[ {String.Join( ',', this.Select( b => b.ToString( "X2" ) ) )} ]";
	}

	/// <summary>
	/// Both conversions copy, so the list and the array never share storage.
	/// </summary>
	public static implicit operator ByteList( ByteArray self ) => new ByteList( self.CopyToArray( ) );

	[ImplicitCast]
	public static implicit operator ByteArray( ByteList self ) => new ByteArray( self );
}
