/*
 * Serializable settings for one module. String, integer and object values are kept in dictionaries
 * keyed by name, and the module name serves as the display name.
 */
using System.Collections.Generic;
using NorleRo.Types;

namespace DallaDex.FileIO
{
	[PathInfo( ConfigFolder.UserConfig)]
	[FileExt( FileExtension.Config)]
	[Serializable]
	public class SerializableUserSettings :
		SerializableFileContent
	{
		public Dictionary<string, string> Strings { get; } = new();
		public Dictionary<string, int   > Integers { get; } = new();
		public Dictionary<string, SerializableDisplayObject> SerializedObjects { get; } = new();

		public SerializableUserSettings(string ModuleName)
			: base(new DisplayableObject(ModuleName))
		{ }

	}
}
