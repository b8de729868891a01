using NorleRo.FileSystem;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoFindsTests
{
    [Fact]
    public void NewestPicksTheFileWrittenLast()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var older = Path.Combine(folder, "older.txt");
        var newer = Path.Combine(folder, "newer.txt");
        File.WriteAllText(older, "");
        File.WriteAllText(newer, "");
        File.SetLastWriteTime(older, new DateTime(2020, 1, 1));
        File.SetLastWriteTime(newer, new DateTime(2024, 1, 1));

        Assert.Equal(newer, new FilePath[] { older, newer, Path.Combine(folder, "missing.txt") }.Newest().Path);
        Directory.Delete(folder, true);
    }
}
