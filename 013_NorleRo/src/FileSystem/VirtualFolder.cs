/*
 * A folder entry with a required Path, linked to others through Prev and ChildFolder.
 */
using System.Collections.Generic;
using NorleRo.Interfaces;

namespace NorleRo.FileSystem
{
    public class VirtualFolder : WeakEntry
    {
        public bool IsRelative = false;
        public required string Path;
        public VirtualFolder? Prev = null;
        public List<VirtualFolder> ChildFolder = new();
    }
}
