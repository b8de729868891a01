using System.Reflection;
using DevUI.GUI_Elements.TreeView.Refactor;
using LanmeDex.Types;

namespace FrontEndApps.Tests.DevUI;

public class ParameterConfigTreeTests
{
    // A new parameter configuration tree shows each known parameter's access in its Access column:
    // "R/W*" for a writable user parameter.
    [Fact]
    public void ANewTreeShowsTheAccessOfAKnownParameter()
    {
        var tree = NewTree();
        var parameter = ParameterLookup.All.First(p => p.Access.Write && p.Access.IsUserParam);

        Assert.Equal("R/W*", Columns(tree).Single(c => c.Name == "Access").Text(parameter.ID).Text);
    }

    // A tree made with ShowID and ShowAccess set to false in its initializer has neither column.
    [Fact]
    public void ATreeInitializedWithoutIDAndAccessHasNeitherColumn()
    {
        var tree = NewTree();
        // what an object initializer does: the init accessors run after the constructor
        tree.GetType().GetProperty("ShowID")!.SetValue(tree, false);
        tree.GetType().GetProperty("ShowAccess")!.SetValue(tree, false);

        Assert.Equal(["Parameter Name", "Factory Value", ""], Columns(tree).Select(c => c.Name));
    }

    // The tree is internal and nothing in the parts builds it yet, so it and its columns are reached by name.
    static TreeBindingRF NewTree()
        => (TreeBindingRF)Activator.CreateInstance(typeof(TreeBindingRF).Assembly
            .GetType("DevUI.GUI_Elements.TreeView.Refactor.ParameterConfigTree")!)!;

    static List<TreeColumnRF> Columns(TreeBindingRF tree)
        => (List<TreeColumnRF>)typeof(TreeBindingRF)
            .GetField("columns", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(tree)!;
}
