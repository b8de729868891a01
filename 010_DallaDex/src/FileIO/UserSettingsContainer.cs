/*
 * Collection file that holds every module's SerializableUserSettings. It is stored in the user
 * config folder with the collection extension and a ViewStates_ file prefix.
 */
using System.Collections.Generic;
using DallaDex.FileIO;
using NorleRo.Attributes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.FileIO;

[FilePrefix( "ViewStates_" )]
[FileExt(FileExtension.Collection)]
[PathInfo(ConfigFolder.UserConfig)]
[Serializable]
public class UserSettingsContainer : SerilizableFileCollection<SerializableUserSettings>
{

	public override List<SerializableUserSettings> Items { get; } = new();

	public UserSettingsContainer( IDisplayable naming ) : base( naming )
	{
	}
}
