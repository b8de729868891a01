using DallaDex.FileIO;
using RTA.Behaviour;

namespace FrontEndApps.Tests.RTA;

public class WindowSettingsTests
{
    // The main window saves its size and splitter through AppUserSettingsFile → 010 FileSerializer
    // (BinaryFormatter) when it closes; the next start must read them back.
    [Fact]
    public void SavedWindowSizeReadsBack()
    {
        var path = Path.Combine(Path.GetTempPath(), $"AppUserSettings-{Guid.NewGuid()}");
        var settings = new SerializableAppSettings { WindowSize = (1020, 700), PanelWidth = 300, Resolution = 2 };
        try
        {
            Assert.True(new FileSerializer().Serialize(settings, path));

            var read = new FileSerializer().Deserialize(path);

            Assert.True(read.Success, read.Exception?.ToString());
            var back = Assert.IsType<SerializableAppSettings>(read.Value);
            Assert.Equal((settings.WindowSize, 300, 2), (back.WindowSize, back.PanelWidth, back.Resolution));
        }
        finally { File.Delete(path); }
    }
}
