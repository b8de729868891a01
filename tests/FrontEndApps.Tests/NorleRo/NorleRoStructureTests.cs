/*
 * Checks building a tree from parent-linked nodes, finding overlaps among address blocks, and
 * BitMask.DownTo on a ushort.
 */
using NorleRo.Classes;
using NorleRo.SystemClassExtensions;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoStructureTests
{
    [Fact]
    public void TreeDropsBranchesUnderAMissingParentAndKeepsTopNodes()
    {
        // Node 3 names parent 99, which is absent, so 3 and its descendants 4 and 5 are dropped; 1
        // hangs from RootID and 2 from 1.
        var tree = new Tree(new[]
        {
            new NodeStruct(1, Tree.RootID),
            new NodeStruct(2, 1),
            new NodeStruct(3, 99),
            new NodeStruct(4, 3),
            new NodeStruct(5, 4),
        });

        Assert.Equal(new[] { 1, 2 }, tree.Select(n => n.ID).ToArray());
    }

    [Fact]
    public void OverlapsAfterAFreeStartAreFoundAndEndWithTheInnerBlock()
    {
        // The block at 0x110 of size 0x10 lies inside 0x100 to 0x13F, so the reported overlap is
        // the inner block itself; the block at 0 touches neither.
        var blocks = new IMapAdress[]
        {
            new IMapAdress.Simple(0x000, 0x10),
            new IMapAdress.Simple(0x100, 0x40),
            new IMapAdress.Simple(0x110, 0x10),
        };

        Assert.True(blocks.TryFindOverlaps(out var found));

        var overlap = Assert.Single(found).overlap;
        Assert.Equal(0x110, overlap.Adress);
        Assert.Equal(0x10, overlap.Size);
    }

    // 012's 2-byte proximity records read their tag ID with DownTo(15, ushort), bits 15 down to 0;
    // like the int overload it only masks.
    [Fact]
    public void DownToMasksATwoByteValueWithoutShiftingIt()
    {
        // Masking from bit 15 down keeps all 16 bits, so 0x1234 comes back unchanged.
        Assert.Equal((ushort)0x1234, BitMask.DownTo(15, (ushort)0x1234));
    }
}
