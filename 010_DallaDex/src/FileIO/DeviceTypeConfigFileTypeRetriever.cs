/*
 * Loads the device type list from a text file in the app root, or creates it. Both FileOrInit and
 * Cached return the file's contents when it exists and reads, and otherwise write the given
 * defaults and return them unchanged.
 */
using NorleRo.Types;
using NorleRo.FileSystem;
using LanmeDex.DevCommands;

namespace DallaDex.FileIO;

public class DeviceTypeConfigTypeRetriever
{

    public (DRANOVEXDeviceType, string)[] FileOrInit(params (DRANOVEXDeviceType, string)[] init) 
    {
        var file = new DeviceTypeConfigFile();
        if (file.Exists() && file.TryRead(out var defined))
            return defined.ToArray();

        file.Save(init);
        return init;
    }
}

public class DeviceTypeConfigFile : FileBase
{
	public static (DRANOVEXDeviceType, string)[] Cached(params (DRANOVEXDeviceType, string)[] init) 
    {
        var file = new DeviceTypeConfigFile();
        if (file.Exists() && file.TryRead(out var defined))
            return defined.ToArray();

        file.Save(init);
        return init;
	}

	public override string Name => "Device Types";
	public override AppExtension Extension => (AppExtension)".txt";
	public override Subfolder Folder => AppFolders.Root;
	public bool Exists() => File.Exists(Path);

	/// <summary>
	/// Returns false with a null output only when the file is missing; otherwise all lines go to
	/// the shared serializer.
	/// </summary>
	public bool TryRead(out IEnumerable<(DRANOVEXDeviceType, string)>? defined) 
	{
		defined = null;
		if (!Exists()) return false;

		var path = (FilePath)Path;
		var lines = path.ReadAllLines();

		defined = serializer.Deserialize(lines);
        return true;
	}

	public void Save(IEnumerable<(DRANOVEXDeviceType, string)> defined) 
	{
		var lines = serializer.Serialize(defined);
		
		// Any write exception is caught and logged as a warning, so callers get no error.
		try 
        {
            File.WriteAllLines(Path, lines);
        } catch 
        {
            Serilog.Log.Warning($"DeviceTypeConfigFile could not be serialized");
        }
	}

	private static DeviceTypeConfigFileSerializer serializer = new();
} 
