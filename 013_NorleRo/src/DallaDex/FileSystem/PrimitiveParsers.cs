/*
 * Parses text case-insensitively as a boolean: "true", "t", "yes" or "1" give true, "false", "f",
 * "no" or "0" give false, and anything else returns false.
 */
namespace DallaDex.FileSystem;

public static class PrimitiveParsers {
	public static bool IsTrueOrFalse(string self, out bool value) {
		string[] truthy = ["true", "t", "yes", "1"];
		string[] falsy = ["false", "f", "no", "0"];
		var lower = self.ToLower();
		value = true;
		if (truthy.Contains(lower)) {
			value = true;
		} else if (falsy.Contains(lower)) {
			value = false;
		} else {
			return false;
		}
		return true;
	}
}
