/*
 * Delegate that turns a value of one type into display text.
 */
namespace NorleRo.Formatters;

public delegate string ToString<TType>(TType value);
