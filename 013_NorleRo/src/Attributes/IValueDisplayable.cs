/*
 * Combines display, naming and string value setting with a unit label.
 */
using NorleRo.Interfaces;

namespace NorleRo.Attributes;
public interface IValueDisplayable : IDisplayable, IHasName, ISetValue<string>
{
	string Unit { get; }
}
