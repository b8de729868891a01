/*
 * Delegate that turns one input into a row of strings.
 */
namespace NorleRo.StringFormating;

public delegate IEnumerable<String> RowDelegate<Tinput>(Tinput input);
