namespace NorleRo.Parsers
{
	public class YMLEnumerator : TextEnumerator
	{
		/// <summary>
		/// Blank lines are dropped before the base enumerator sees the lines.
		/// </summary>
		public YMLEnumerator(IEnumerable<string> source) : base(indentator(source))
		{
		}

		//Standarizes tabs to spaces ( I dont want to deal with this when parsing YML )
		private static IEnumerable<string> indentator(IEnumerable<string> source)
		{
			foreach (var line in source)
			{
				if (line.Trim() == "")
					continue;

				// Each tab becomes one space, not a tab stop's width.
				yield return line.Replace('\t', ' ');
			}

		}
	}
}
