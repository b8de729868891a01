/*
 * Writes a string plus a line terminator to a file, returning false without touching the disk when
 * path.CanCreateFile() refuses; File.CreateText overwrites any existing file.
 */
using System.IO;

namespace NorleRo.FileSystem
{
    public class FileWriter
    {
        public bool WriteText( string text, FilePath path )
        {
            if( !path.CanCreateFile() ) return false;
            using ( StreamWriter writer = File.CreateText( path ) )
            {
                writer.WriteLine( text );
            }
            return true;
        }
    }
}
