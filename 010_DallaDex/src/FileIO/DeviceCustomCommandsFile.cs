/*
 * Persists command sequences as a serializable list in the config folder. The constructor loads
 * the file if it can be read and otherwise starts empty; Read converts stored items back, and Save
 * replaces the list and writes it to disk.
 */
using LanmeDex.DevCommands;

namespace DallaDex.FileIO;

public class DeviceCustomCommandsFile : BinaryFileBase
{
	public override string Name { get; }
	public override AppExtension Extension => AppExtensions.UserSettings;
	public override Subfolder Folder => AppFolders.Config;
	public override string Prefix => "DevCmd_";

	private SerializableList<SerializableDeviceCommandSequence> serializableSequences = new();


	public DeviceCustomCommandsFile(string name) 
	{
		Name = name;
		if (TryRead<SerializableList<SerializableDeviceCommandSequence>>(out var sequences)) 
		{
			serializableSequences = sequences;
		}
	}

	public override bool IsEmpty() => serializableSequences.Empty(); 
	/// <summary>
	/// Select is lazy, so each enumeration deserializes the sequences again.
	/// </summary>
	public IEnumerable<DeviceCommandSequence> Read() => serializableSequences.Content.Select(seq => seq.Deserialize());
		

	public void Save(IEnumerable<DeviceCommandSequence> sequences) 
	{
		serializableSequences = new SerializableList<SerializableDeviceCommandSequence>() 
		{
			Name = Name,
			Content = sequences.Select(seq => new SerializableDeviceCommandSequence(seq)).ToList()
		};

		SaveToDisk(serializableSequences);
	}
}
