using System.Collections;
namespace GPXDocumentation.VertexSourceParser;

public class TriviaSkipEnumerator : IEnumerable<string> {
	private readonly IEnumerable<string> source;

	public TriviaSkipEnumerator(IEnumerable<string> source) {
		this.source = source;
	}

	public IEnumerator<string> GetEnumerator() {
		foreach (var line in source) {
			var trimmed = line.Trim();
			if (trimmed != "" && !trimmed.StartsWith("/*") && !trimmed.StartsWith("*") && !trimmed.StartsWith("//"))
				yield return line;
		}
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
