/*
 * TryGetGroup returns a named group's value from a successful match. On failure it gives an empty
 * string and false.
 */
namespace System.Text.RegularExpressions;

public static class RegexExtensions {
	public static bool TryGetGroup(this Match self, string id, out string value) {
		if (self.Success) {
			value = self.Groups[id].Value;
			return value != null;
		}
		value = string.Empty;
		return false;
	}
}
