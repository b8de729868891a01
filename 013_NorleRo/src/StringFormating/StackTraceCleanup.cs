/*
 * Rewrites .NET stack trace text line by line into a more readable form. Compiler closure names
 * become "Method() [anonymous lambda]", ".MoveNext()" is dropped, "get_X()" becomes ".X { get; }",
 * and op_Implicit frames become a cast description. A final pass turns backtick generic names with
 * [[...]] argument lists into Name<Arg,...>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NorleRo.StringFormating
{
	public static class StackTraceCleanup
	{
		public static string FormatStackTrace(string stackTrace)
		{
			// Define a regex pattern to match and format the unwanted parts
			var closurePattern = new Regex(@"<>c__DisplayClass\d+_\d+\.<([^>]+)>b__(\d+)", RegexOptions.Compiled);
			var moveNextPattern = new Regex(@"\.MoveNext\(\)", RegexOptions.Compiled);
			var propertyGetterPattern = new Regex(@"\.get_(\w+)\(\)", RegexOptions.Compiled);
			var implicitOperatorPattern = new Regex(@"\.op_Implicit\((.*?)\)", RegexOptions.Compiled);

			// Split the stack trace into lines
			var lines = stackTrace.Split("\n").Select(line =>
			{
				// Flag to check if the line is modified
				bool modified = false;

				// Apply the formatting transformations
				var formattedLine = closurePattern.Replace(line, match =>
				{
					modified = true;
					// Group 1 is the enclosing method's name. The lambda's ordinal in group 2 is
					// discarded.
					return $"{match.Groups[1].Value}() [anonymous lambda]";
				});

				formattedLine = moveNextPattern.Replace(formattedLine, match =>
				{
					modified = true;
					return ""; // Remove the `MoveNext()` part
				});

				formattedLine = propertyGetterPattern.Replace(formattedLine, match =>
				{
					modified = true;
					var propertyName = match.Groups[1].Value;
					return $".{propertyName} {{ get; }}";
				});

				formattedLine = implicitOperatorPattern.Replace(formattedLine,match=>
				{
					modified = true;

					const int skipAssembly = 1;
					const int skipFile=skipAssembly+1;

					// The parameter text is split on spaces. The first token's last dotted segment
					// names the target type, and everything from the third token on is kept.
					// Example: "NorleRo.Reactive.Changeable c" yields "Changeable" with an empty
					// path.
					var matches = match.Groups[1].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					var primaryType = matches.FirstOrDefault()?.Split('.')?.Last()??"Unknown";

					string classPath = string.Join(" ", matches.Skip(skipFile));

					return $"(cast to {primaryType}) {classPath} [implicit cast]";
			
				});

				// If the line is not modified, return it as-is
				return modified ? formattedLine : line;
			}).ToArray();

			return string.Join("\n", ReplaceGenericsDelegate( lines));
		}

		private static IEnumerable<string> ReplaceGenericsDelegate(string[] inputLines)
		{
			// The lookbehind needs whitespace before the match, so text from there up to the
			// backtick stays as the name. Example: " Dictionary`2[[System.String],[System.Int32]]"
			// becomes " Dictionary<String,Int32>", each argument reduced to its last dotted
			// segment.
			var pattern = @"(?<=\s)([^\`]+`\d)\[\[(.*?)\]\]";

			foreach (var line in inputLines)
			{
				yield return Regex.Replace(line, pattern, match =>
				{
					var genericType = match.Groups[1].Value.Split('`').First();
					var genericArguments = match.Groups[2].Value.Split("],[").Select(g => g.Split('.').Last());
					return $"{genericType}<{string.Join(',', genericArguments)}>";
				});
			}
		}
	}
}
