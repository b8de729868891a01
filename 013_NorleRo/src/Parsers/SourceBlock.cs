/*
 * A named source block holding child code; subclasses mark functions, switch cases, loops with an
 * expression, and conditionals with else and elif branches.
 */
namespace NorleRo.Parsers
{
	public class SourceBlock : NamedSource
	{
		public List<SourceCode> Blocks = [];

		public class Function : SourceBlock;
		public class SwitchCase : SourceBlock;
		public class Scoped : SourceBlock
		{
			public required string Expression;
		}
		public class Loop : Scoped;
		public class Conditional : Scoped
		{
			public SourceBlock? ELSE;
			public List<Scoped> ELIF = [];
		}

	}
}
