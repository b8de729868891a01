/*
 * Extension helpers for building and editing ByteList values, several of them returning the list
 * for chaining.
 */
using Debug = System.Diagnostics.Debug;
using Debugger = System.Diagnostics.Debugger;

namespace NorleRo.Classes;
using NorleRo.Linq;

public static class ByteListExtensions
{
    /// <summary>
    /// Builds a new list; the original keeps its order.
    /// </summary>
    public static ByteList Reverse(this ByteList self) =>
        new(Enumerable.Reverse<byte>(self));

    /// <summary>
    /// Changes the list in place and returns that same list.
    /// </summary>
    public static ByteList Pad(this ByteList self, int size, byte fillByte)
    {
        self.SetLength(size, fillByte);
        return self;
    }

    public static void AddRange(this ByteList self, ByteArray value) =>
        self.AddRange(self.Count, value);

    /// <summary>
    /// Copies the array, so edits to the list do not touch the source.
    /// </summary>
    public static ByteList Edit(this ByteArray self) =>
        new(self.CopyToArray());


    /// <summary>
    /// Writes from index 0 and keeps only the low byte of each int, so 0x1FF is stored as 0xFF.
    /// </summary>
    public static ByteList Set(this ByteList self, params int[] args)
    {
        int i = 0;
        args.ForEach(b => self[i++] = (byte)b);
        return self;
    }

    /// <summary>
    /// Count is set to args.Length before writing, whatever startIndex is.
    /// </summary>
    public static ByteList SetFromIndex(this ByteList self, int startIndex, params byte[] args)
    {
        self.Count = args.Length;
        for (int i = 0; i < args.Length; i++)
            self[startIndex + i] = args[i];
        return self;
    }
}
