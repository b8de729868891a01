/*
 * Stores device identifiers on disk and exposes them as a collection of entries.
 * SerializableDeviceScope flattens an identifier into three uint fields and converts back
 * implicitly; DeviceScopeFile loads that list when constructed and rewrites it on Save.
 * DeviceScopeFileIO wraps the file: its constructor turns loaded identifiers into entries, Add and
 * Remove change only the in-memory content, and Save writes a given list straight to the file.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.FileIO;

[Serializable]
public class SerializableDeviceScope : SerializableContent
{
	public static implicit operator DeviceIdentifier(SerializableDeviceScope serialized) 
	{
		// Enum values pass through int, so they come back as the same numbers the constructor
		// stored.
		var devType = (DRANOVEXDeviceType)(int)serialized.DeviceType;
		var commType = (CommType)(int)serialized.CommType;
        return new(serialized.DeviceID, devType, commType);
	}

	public uint DeviceType = (uint)0;
	public uint DeviceID = (uint)0;
	public uint CommType = (uint)0;

	public SerializableDeviceScope(IDeviceIdentifier id) : base(id.ToString()!) 
	{
		DeviceType = (uint)(int)id.DeviceType;
		DeviceID = id.DeviceID;
		CommType = (uint)(int)id.CommType;
	}
}

class DeviceScopeFile : BinaryFileBase 
{
	public override string Name { get; }

	public override AppExtension Extension => AppExtensions.UserSettings;
	public override Subfolder Folder => AppFolders.Config;
	public override string Prefix => "Devices";

	private SerializableList<SerializableDeviceScope> serializableScopes = new();

	public DeviceScopeFile(string name) 
	{
		Name = name;
		if (TryRead<SerializableList<SerializableDeviceScope>>(out var scopes)) 
		{
			serializableScopes = scopes;
		}
	}

	public IEnumerable<IDeviceIdentifier> Read() => serializableScopes.Content.Select(seq => (DeviceIdentifier)seq);
	

	public void Save(IEnumerable<IDeviceIdentifier> identifier) 
	{
		serializableScopes = new SerializableList<SerializableDeviceScope>() 
		{
			Name = Name,
			Content = identifier.Select(id => new SerializableDeviceScope(id)).ToList()
		};

		SaveToDisk(serializableScopes);
	}

    public override bool IsEmpty() => serializableScopes.Empty();
}



public class DeviceScopeFileIO : CollectionFileIO<IDeviceIdentifier>, IBulkCollectionFile<IDeviceIdentifier>
{
	private DeviceScopeFile file;

	public DeviceScopeFileIO(string name)
	{
		file = new(name);
		content.UpdateSource(file.Read().Select(_generate));
	}

	ISignal ICanChange.Changed => Value.Changed;
	IReadOnlyList<IEntry<IDeviceIdentifier>> IHasValue<IReadOnlyList<IEntry<IDeviceIdentifier>>>.Value => Value.Value;

	private IEntry<IDeviceIdentifier> _generate(IDeviceIdentifier seq)
		=> new DeviceConfigEntry(IDGen.Next, seq.ToString()!).AddValue(seq);

	public override IEntry<IDeviceIdentifier> Add(string name, IDeviceIdentifier value)
	{
		// Only the duplicate check uses the name argument; the new entry takes its name from
		// value.ToString(), and a duplicate is rejected with the empty entry.
		if (Contains(name)) return Entry<IDeviceIdentifier>.Empty;

		var entry = _generate(value);
		content.Add(entry);

		return entry;
	}

	/// <summary>
	/// Looks the entry up by ID so that the stored instance is removed; an unknown ID returns
	/// false.
	/// </summary>
	public override bool Remove(IEntry entry) =>
		content.ContainsID(entry, out var actual) ?
		content.Remove(actual) :
		false;

	public void Save(IReadOnlyList<IDeviceIdentifier> newItems)
	{
		file.Save(newItems);
	}
}
