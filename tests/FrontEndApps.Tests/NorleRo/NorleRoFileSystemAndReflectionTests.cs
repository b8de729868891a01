/*
 * Exercises file helpers and the type-analysis classes on real temporary folders: picking the
 * newest file, a log writer that must start from an empty file, grouping paths into a folder tree,
 * storing values by member path, and analyzing a class's members and array elements. Each test
 * that touches disk creates its own temporary directory and deletes it at the end.
 */
using NorleRo.FileSystem;
using NorleRo.MetaProgramming.Reflection;
using NorleRo.Reflection;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoFileSystemAndReflectionTests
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

        // The strings become FilePath values implicitly; the file that does not exist does not
        // stop the pick, and the 2024 write time wins over 2020.
        Assert.Equal(newer, new FilePath[] { older, newer, Path.Combine(folder, "missing.txt") }.Newest().Path);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void DebugWriterEmptiesTheOldFileAndKeepsLinesInCallOrder()
    {
        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "log.txt");
        // Writing old text first shows that the writer empties the file, because the expected
        // length below counts only the 200 new lines.
        File.WriteAllText(file, "old run\n");
        var lines = Enumerable.Range(0, 200).Select(i => $"line {i}").ToArray();
        var writer = new DebugWriter(file);
        foreach (var line in lines)
            writer.WriteLine(line);

        // The length is read without opening the file, so the pending writes are not blocked.
        var length = lines.Sum(l => l.Length + Environment.NewLine.Length);
        string[] read = [];
        // The writes land in the background, so this polls for up to 5000 ms until the size
        // matches and the file can be read; an IOException while the writer still holds the file
        // just means try again.
        SpinWait.SpinUntil(() =>
        {
            if (new FileInfo(file).Length != length) return false;
            try { read = File.ReadAllLines(file); return true; } catch (IOException) { return false; }
        }, 5000);
        // If the poll timed out, read is still empty and this comparison fails.
        Assert.Equal(lines, read);
        Directory.Delete(Path.GetDirectoryName(file)!, true);
    }

    [Fact]
    public void FolderTreeKeepsItemsAtDifferentDepthsAndInUnrelatedFolders()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        string[] items = [Path.Combine(root, "a", "b", "deep"), Path.Combine(root, "a", "shallow"), Path.Combine(root, "other")];
        foreach (var item in items)
            Directory.CreateDirectory(item);

        // The identity selector makes each path its own value, so the tree holds the three folder
        // paths themselves.
        var tree = FolderTreeAnalyzer.GetFolderTree(items, item => item);

        // Values walks the tree depth-first, children before the node itself, collecting every
        // stored value wherever it sits.
        IEnumerable<string> Values(FolderTreeAnalyzer.Node<string> node)
            => node.Childs.SelectMany(Values).Concat(node.HasValue ? [node.Value!] : []);
        // The tree's root must be the common parent of the deep, shallow and unrelated folders.
        Assert.Equal(root, tree.Folder.Location.Path);
        // Both sides are ordered, so the traversal order does not matter to the check.
        Assert.Equal(items.Order(), Values(tree).Order());
        Directory.Delete(root, true);
    }

    [Fact]
    public void ARepositoryReadsBackTheValueSetForALeafMemberOfAnotherPath()
    {
        var types = new[] { new TypeInfoObject { Type = "Int32", Name = "Count" } };
        // The leaf comes from a path with ID 1 and the repository's path has ID 2, both built from
        // the same type list; the read-back below shows the value is found across the two paths.
        var leaf = new TypeInfoPath(types) { ID = 1 }.Members.Single();
        var repository = new TypeInfoRepository<string> { Path = new TypeInfoPath(types) { ID = 2 } };

        repository.SetValue(leaf, "ten");

        Assert.True(repository.TryGetValue(leaf, out _, out var value));
        Assert.Equal("ten", value);
    }

    class Shape
    {
        public int Width { get; set; }
    }

    [Fact]
    public void FilteringAnAnalyzedTypeLeavesTheCachedAnalysisWhole()
    {
        Assert.True(TypeInfoObject.TryAnalyze(typeof(Shape), out var first));
        // The filter drops members whose names end in _BackingField from the copy it returns.
        var filtered = first.FilterRecursively(o => o.Name.EndsWith("_BackingField"));
        // Analyzing again after filtering shows whether the cached analysis was changed by the
        // filter.
        Assert.True(TypeInfoObject.TryAnalyze(typeof(Shape), out var again));

        Assert.Equal(new[] { "Width" }, filtered!.Members.Select(m => m.Name));
        // The second analysis still lists both the backing field and the property; ordering makes
        // the check independent of member order.
        Assert.Equal(new[] { "<Width>k__BackingField", "Width" }, again.Members.Select(m => m.Name).Order());
    }

    class Tray
    {
        public Shape[] Items = [];
    }

    [Fact]
    public void AnArrayMemberIsAnalyzedAsAnArrayOfItsElementType()
    {
        Assert.True(TypeInfoObject.TryAnalyze(typeof(Tray), out var tray));
        // Tray has one member, the Items array.
        var items = tray.Members.Single();

        // The member is flagged as an array, but its Type names the element type and its Members
        // are those of Shape.
        Assert.True(items.Info.IsArray);
        Assert.Equal("Shape", items.Type);
        Assert.Contains(items.Members, m => m.Name == "Width");
    }
}
