/*
 * Source code with a settable name, shown as its debugger display.
 */
using System.Diagnostics;
using NorleRo.Interfaces;

namespace NorleRo.Parsers
{
	[DebuggerDisplay("{Name}")]
	public class NamedSource : SourceCode, IHasName
	{
		public string Name { get; set; } = "";
	}
}
