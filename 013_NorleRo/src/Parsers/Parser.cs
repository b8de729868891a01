/*
 * Delegate shapes for parsing a string into a ParseResult and printing a value as a string.
 */
namespace NorleRo.Parsers;

public delegate ParseResult<TResult> Parser<TResult>(string input);

public delegate string StringConverter<TType>(TType input);
