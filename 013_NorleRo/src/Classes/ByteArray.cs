/*
 * Value-type byte buffer over ReadOnlyMemory<byte>, with parsing from hex text and Base64,
 * building from ranges, slicing and concatenation, plus extensions that read dates, text and
 * numbers out of the bytes. Slice and Take can share memory with their source, while Copy, Concat
 * and the byte[] conversion allocate new arrays. Operations return a new ByteArray rather than
 * changing the receiver, which is why Add in ByteArrayExtensions takes the variable by ref.
 */
using System.Diagnostics;
using System.Linq;
using NorleRo.Linq;

namespace NorleRo.Classes;

[Serializable]
[DebuggerDisplay( "{DebuggerDisplay()}" )]
[System.Runtime.CompilerServices.CollectionBuilder( typeof( ByteArray ), nameof( FromSpan ) )]
public struct ByteArray : IEnumerable<byte>
{
	/// <summary>
	/// Builds the array a collection expression such as [0x01, 0x02] names.
	/// </summary>
	public static ByteArray FromSpan( ReadOnlySpan<byte> bytes ) => new ByteArray( bytes.ToArray( ) );

	/// <summary>
	/// Enumerates a copy of the bytes.
	/// </summary>
	public IEnumerator<byte> GetEnumerator( ) => ( (IEnumerable<byte>)data.ToArray( ) ).GetEnumerator( );
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( ) => GetEnumerator( );

	/// <summary>
	/// Malformed input does not throw: the caught exception is returned and converted to a failed
	/// Failable, and on success the decoded bytes are converted instead.
	/// </summary>
	public static Failable<ByteArray> FromBase64( string value )
	{
		try
		{
			return Convert.FromBase64String( value ).ToByteArray( );
		}
		catch( Exception ex )
		{
			return ex;
		}
	}

	public static ByteArray Parse( IEnumerable<string> arrayString )
	{
		return arrayString.Select( Parse ).FlattenArray( );
	}

	/// <summary>
	/// Accepts an optionally bracketed list of hex tokens. Commas are tried first; if that gives a
	/// single token longer than two characters, the text is split again on spaces. "[01, 0A]" and
	/// "01 0A" both give 01 0A, and a lone "010A" decodes to the same two bytes. Invalid hex throws
	/// from Convert.FromHexString.
	/// </summary>
	public static ByteArray Parse( string arrayString )
	{
		string ascii = arrayString.Trim( ).Trim( '[' ).Trim( ']' );
		string[] values = ascii.Split( ',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries );
		if( values.Length == 1 && values[0].Length > 2 )
		{
			values = ascii.Split( " ", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries );
		}
		return new ByteArray( values.Select( Convert.FromHexString ).Flatten( ) );
	}

	/// <summary>
	/// Any parse exception becomes false, with result set to default(ByteArray), whose memory is
	/// empty.
	/// </summary>
	public static bool TryParse( string arrayString, out ByteArray result )
	{
		try
		{
			result = Parse( arrayString );
			return true;
		}
		catch
		{
			result = default( ByteArray );
			return false;
		}
	}

	/// <summary>
	/// Each tuple writes at most To - Start bytes of its value from index Start, and gaps are
	/// filled with the list's FillerByte, 0 here. (0,2,[AA,BB,CC]) then (4,6,[11]) gives
	/// [AA,BB,00,00,11]. A later tuple overwrites an earlier one where their ranges overlap.
	/// </summary>
	public static ByteArray Create( params (int Start, int To, ByteArray value)[] values )
	{
		ByteList list = new ByteList( 0 );
		foreach( var value in values )
		{
			int length = value.To - value.Start;
			list.AddRange( value.Start, length, value.value );
		}

		return list;
	}

	public static ByteArray Create( params int[] list )
	{
		return list.Select( i => (byte)i ).ToArray( );
	}

	public static implicit operator byte[]( ByteArray instance ) => instance.ToArray( );
	public static implicit operator ByteArray( byte[] array ) => new ByteArray( array );

	/// <summary>
	/// Arrays of 1 to 19 bytes show their hex list in the debugger. Empty and longer arrays show
	/// only their length.
	/// </summary>
	private string DebuggerDisplay( )
	{
		if( Length > 0 && Length < 20 )
		{
			return $"{this.ToString( )}";
		}
		else
		{
			return $"{this.Length} Byte Array";
		}
	}

	/// <summary>
	/// Internal so ByteArrayLinqExtension can read the memory directly.
	/// </summary>
	internal ReadOnlyMemory<byte> data;
	public ReadOnlySpan<byte> Span => data.Span;

	/// <summary>
	/// Zero-filled buffer of emptyCount bytes.
	/// </summary>
	public ByteArray( int emptyCount ) : this( )
	{
		data = new byte[emptyCount];
	}
	public ByteArray( )
	{
		data = Array.Empty<byte>( );
	}

	public ByteArray( IEnumerable<byte> fromEnum ) : this( fromEnum.ToArray( ) )
	{

	}



	public ByteArray( ReadOnlyMemory<byte> data )
	{
		this.data = data;
	}

	/// <summary>
	/// Wraps the array without copying, so later writes to that array show through this ByteArray.
	/// </summary>
	public ByteArray( byte[] data )
	{
		this.data = new ReadOnlyMemory<byte>( data );
	}

	public byte[] CopyToArray( )
	{
		return data.ToArray( );
	}

	public int Length => data.Length;

	public byte this[ int index ] => data.Span[index];

	/// <summary>
	/// A start at or past the end gives an empty array. A count running past the end is cut down to
	/// the tail through Skip: Length 5 with Slice(3, 10) returns bytes 3 and 4. Otherwise the slice
	/// shares this array's memory.
	/// </summary>
	public ByteArray Slice( int start, int count )
	{
		if( start >= Length )
		{
			return new ByteArray( 0 );
		}
		if( start + count > Length )
		{
			return this.Skip( start );
		}
		return new ByteArray( data.Slice( start, count ) );
	}

	/// <summary>
	/// The result no longer shares memory with this array or with anything this array was sliced
	/// from.
	/// </summary>
	public ByteArray Copy( )
	{
		Memory<byte> mem = new Memory<byte>( new byte[Length] );
		this.data.CopyTo( mem );
		return new ByteArray( mem );
	}

	public override string ToString( )
	{
		return $"[ {String.Join( ',', this.Select( b => b.ToString( "X2" ) ) )} ]";
	}

	/// <summary>
	/// Allocates one buffer of the combined length, then writes first at offset 0 and second right
	/// after it.
	/// </summary>
	public static ByteArray Concat( ByteArray first, ByteArray second )
	{
		int length = first.Length + second.Length;
		Memory<byte> memory = new Memory<byte>( new byte[length] );

		first.data.CopyTo( memory );
		second.data.CopyTo( memory.Slice( first.Length, second.Length ) );

		return new ByteArray( memory );
	}

	private string _inspect => String.Join( "\n", this.Batch( 512, false ) );
}

public static class ByteArrayExtensions
{
	/// <summary>
	/// Appends one byte; ByteArray is a value, so the variable gets the longer array.
	/// </summary>
	public static void Add( this ref ByteArray self, byte value ) => self = ByteArray.Concat( self, new ByteArray( new[] { value } ) );

	/// <summary>
	/// The first byte plus 2000 is the year, the second is the month and the third is the day.
	/// Out-of-range values or fewer than three bytes yield default(DateOnly).
	/// </summary>
	public static DateOnly ToDateOnly( this ByteArray self )
	{
		try
		{
			return new DateOnly( self[0] + 2000, self[1], self[2] );
		}
		catch
		{
			return default( DateOnly );
		}

	}

	/// <summary>
	/// Each byte becomes the char with the same code, and NUL bytes become spaces. When
	/// stripWhiteSpace is set, NUL padding at either end is therefore trimmed away.
	/// </summary>
	public static string ToAnsiString( this ByteArray self, bool stripWhiteSpace = true )
	{
		string result = new string( self.Select( i => (char)i ).ToArray( ) ).Replace( '\0', ' ' );
		if( stripWhiteSpace )
		{
			result = result.Trim( );
		}
		return result;
	}

	/// <summary>
	/// A rowCount of 0, or an array no longer than rowCount, gives one line of hex. Otherwise each
	/// row produced by Batch goes on its own line, and the text starts with a newline.
	/// </summary>
	public static string ToString( this ByteArray self, int rowCount, string delimiter = " " )
	{
		Func<ByteArray, string> _display = ( arr ) => String.Join( delimiter, arr.Select( b => b.ToString( "X2" ) ) );

		if( self.Length <= rowCount || rowCount == 0 )
		{
			return _display( self );
		}

		var Lines = self.Batch( rowCount, false, true ).Select( b => _display( b ) );
		return $"\n{String.Join( "\n", Lines )}";
	}

	/// <summary>
	/// A MinLength or MaxLength of 0 or less disables that bound. The predicate runs only after the
	/// length checks pass: a 4-byte array with MaxLength 3 returns false without calling check.
	/// </summary>
	public static bool Check( this ByteArray self, int MinLength, int MaxLength, bool canBeEmpty, Predicate<ByteArray> check )
	{
		int length = self.Length;
		if( canBeEmpty == false && length == 0 )
		{
			return false;
		}

		if( MinLength > 0 && length < MinLength )
		{
			return false;
		}
		if( MaxLength > 0 && length > MaxLength )
		{
			return false;
		}
		return check( self );
	}

	/// <summary>
	/// A range that runs past the end returns 0 instead of throwing.
	/// </summary>
	public static uint ExtractValue( this ByteArray self, int start, int count, Endian endian = Endian.Little )
	{
		if( self.Length < start + count )
		{
			return 0;
		}
		return (uint)self.Slice( start, count ).ToInt( endian );
	}
}
