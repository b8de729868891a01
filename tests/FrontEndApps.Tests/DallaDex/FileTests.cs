using DallaDex.DevOps.Network;
using DallaDex.FileIO;
using DallaDex.FileSystem;
using LanmeDex.Data;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using NorleRo.CleanUp;
using NorleRo.FileSystem;

namespace FrontEndApps.Tests.DallaDex;

public class FileTests
{
    sealed class SettingsFile : Scope, ISettingsFile
    {
        public Folder Directory { get; } = new Folder(Path.GetTempPath());
        public SettingsFileOld Settings { get; } = new();
    }

    // A stored custom command sequence must send the same frames after it is read back.
    [Fact]
    public void StoredCommandSequenceReadsBackTheSameFrames()
    {
        var sequence = new DeviceCommandSequence("seq")
        {
            new DeviceCommand(0x12, new byte[] { 1, 2, 3 }),
            new DeviceCommand(0x34, new byte[] { 9 }),
        };

        var read = new SerializableDeviceCommandSequence(sequence).Deserialize();

        Assert.Equal(sequence.Select(c => c.Serialize().ToArray()), read.Select(c => c.Serialize().ToArray()));
        Assert.Equal(new byte[] { 9, 0, 0 }, read[1].Parameters.ToArray());
    }

    // Window sizes and connect modes are kept as text: numbers joined by ';', enums as their number.
    [Fact]
    public void FilePropertyKeepsNumbersAndEnumsAsText()
    {
        string saved = "";
        var property = new FileProperty("", v => saved = v);

        property.Set(new[] { 800, 600 }).Save();
        Assert.Equal("800;600", saved);
        Assert.True(new FileProperty("800;x", _ => { }).TryGetIntArray(out var numbers));
        Assert.Equal(new[] { 800, 0 }, numbers);

        property.Set(DayOfWeek.Friday);
        Assert.True(property.TryGetEnum<DayOfWeek>(out var day));
        Assert.Equal(DayOfWeek.Friday, day);
        Assert.False(new FileProperty("", _ => { }).TryGetEnum<DayOfWeek>(out _));
    }

    // A setting is applied from the file at once and the value held at the end is stored on dispose;
    // an object key shares one scope per type, a string key is the scope itself.
    [Fact]
    public void SettingsAreScopedAndStoredOnDispose()
    {
        var file = new SettingsFile();
        string applied = "unset";
        file.SetProperty("Theme", v => applied = v, () => "dark");
        Assert.Equal("", applied);

        file.GetProperty(new List<int>(), "Count").Set(3);
        file.GetProperty("List`1", "Name").Set("x");
        file.Dispose();

        var app = file.GetSettings();
        Assert.Equal("dark", app.Globals["Theme"]);
        Assert.Equal("3", app.Scoped["List`1"]["Count"]);
        Assert.Equal("x", app.Scoped["List`1"]["Name"]);
        Assert.Single(file.Settings.Apps);
    }

    [Serializable]
    public class QueueContent : global::DallaDex.FileIO.SerializableContent
    {
        public object Held = new Queue<int>([1]);
    }

    // A binary file is read back when it holds a content type and the plain values it keeps; a file
    // that holds any other type is refused.
    [Fact]
    public void BinaryFileReadsOnlyContentTypes()
    {
        var serializer = new FileSerializer();
        var path = Path.Combine(Path.GetTempPath(), $"Preset-{Guid.NewGuid()}");
        try
        {
            Assert.True(serializer.Serialize(new global::DallaDex.FileIO.SerializableParameterPreset("p", new ParameterList(false)), path));
            Assert.IsType<global::DallaDex.FileIO.SerializableParameterPreset>(serializer.Deserialize(path).Value);
            Assert.True(serializer.Serialize(new QueueContent(), path, FileMode.Truncate));
            Assert.False(serializer.Deserialize(path).Success);
        }
        finally { File.Delete(path); }
    }

    // A removed preset's file is deleted, so the preset is not read again on the next start; an entry
    // that is not in the collection is not reported as removed.
    [Fact]
    public async Task RemovedPresetLeavesNoFile()
    {
        var presets = new global::DallaDex.FileIO.ParameterPresetFileCollection();
        var preset = new ParameterPreset($"Removed-{Guid.NewGuid():N}", new ParameterList(false));
        var entry = presets.Add(preset.Name, preset);
        var path = new global::DallaDex.FileIO.ParameterPresetFile(preset).Path;
        try
        {
            for (int i = 0; i < 100 && !File.Exists(path); i++) await Task.Delay(20);
            Assert.True(File.Exists(path));

            Assert.True(presets.Remove(entry));
            Assert.False(File.Exists(path));
            Assert.False(presets.Remove(entry));
        }
        finally { File.Delete(path); }
    }

    public class FirmwareIndex : IndexFile
    {
        public IndexFile.File Firmware = new();
    }

    // A typed index binds its File fields to the listed files whose key is the field name.
    [Fact]
    public void TypedIndexBindsFilesByKey()
    {
        var index = new IndexFile
        {
            Files = [new IndexFile.File { key = "Other", path = "a" }, new IndexFile.File { key = "Firmware", path = "fw.bin" }],
        };

        var read = IndexFile.Read<FirmwareIndex>(index.Serialize());

        Assert.False(read.Failed);
        Assert.Equal("fw.bin", read.Value.Firmware.path);
        Assert.Equal(2, read.Value.Files.Count);
    }
}
