/*
 * Keeps device command sequences in an in-memory collection backed by a DevCmd_ settings file. The
 * constructor first loads stored sequences into entries, then subscribes so that every content
 * change rewrites the whole file.
 */
using LanmeDex.DevCommands;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DallaDex.FileIO;

public class DeviceCommandsFileIO : CollectionFileIO<DeviceCommandSequence>, IObjectCreator
{
	private DeviceCustomCommandsFile file;

	public DeviceCommandsFileIO(string name) 
	{
		file = new(name);
		content.UpdateSource(file.Read().Select(_generate));
		startAutoSave();
	}

	private IDisposable startAutoSave() => content.Changed.Subscribe(() => 
	{
		var update = content.Value.Select(h => h.Value);
		file.Save(update);
	});

	private IEntry<DeviceCommandSequence> _generate(DeviceCommandSequence seq) 
		=> new DeviceConfigEntry(IDGen.Next, seq.Name).AddValue(seq);


	public override IEntry<DeviceCommandSequence> Add(string name, DeviceCommandSequence value) 
	{
		// A duplicate name returns the empty entry and adds nothing; the stored entry is named
		// from value.Name, not from the name argument.
		if (Contains(name)) return Entry<DeviceCommandSequence>.Empty;

		var entry = _generate(value);
		content.Add(entry);

		return entry;
	}

	public override bool Remove(IEntry entry) => 
		content.ContainsID(entry, out var actual) ? 
		content.Remove(actual) : 
		false;
}
