/*
 * Defines the result type that parsers return and helpers that run them. A result is built
 * implicitly from a value, meaning success, or from a string, meaning failure with that message.
 * It converts to bool through its Success flag, so parser bodies can return either and callers can
 * test the result directly.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Parsers;

public class ParseResult<TValue> : Validation, IHasValue<TValue>, IHasValue
{
	public static implicit operator ParseResult<TValue>( TValue value )
		=> new ParseResult<TValue>( true ) { Value   = value };
	public static implicit operator ParseResult<TValue>( string  Error )
		=> new ParseResult<TValue>( false ) { Message = Error };

	public static implicit operator bool( ParseResult<TValue> value ) => value.Success;

	public TValue     Value { get; init; }
	public ParseResult( bool isValid ) : base( isValid ) { }
}

public static class ParserExtensions
{
	public static bool TryParse<TResult>( this Parser<TResult> self, string input, out TResult result ) {
		var parseResult = self.Invoke( input );

		// On failure the out value is the result's default Value, since only the conversion from a
		// value sets it.
		result = parseResult.Value;
		return parseResult ;
	}

	public static List<ParseResult<TResult>> Parse<TResult>( this IEnumerable<string> self,
	                                                         Parser<TResult>          parser ) {
		return self.Select( p => parser( p ) ).ToList();
	}

	/// <summary>
	/// Pick the first result that fails from result list
	/// </summary>
	/// <param name="self"></param>
	/// <param name="firstError"></param>
	/// <returns>any failed validation</returns>
	public static bool AnyFailed( this IEnumerable<Validation> self, out string firstError )
	{
		firstError = "";
		var failedResult = self.Where( s => !s.Success ).FirstOrDefault();

		if ( failedResult != null )
		{
			firstError = failedResult.Message;
			return true;
		}

		return false;
	}
}
