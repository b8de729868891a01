/*
 * Copies files through the shell's SHFileOperation. Success is reported as true, and any exception
 * or nonzero return code as a failed Failable. CopyFilesAsync prepares the paths and runs the copy
 * on the thread pool.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.FileSystem;

public static class Win32FileCopy
{
    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    static extern int SHFileOperation([In] ref SHFILEOPSTRUCT lpFileOp);

    public static Failable CopyFiles(string sSource, string sTarget)
    {
        try
        {
            // A fresh struct on each call means calls share no state.
            SHFILEOPSTRUCT shFile = new SHFILEOPSTRUCT();
            shFile.wFunc = FO_Func.FO_COPY;
            shFile.pFrom = sSource;
            shFile.pTo = sTarget;
            // A nonzero shell return code, like a thrown exception, turns into a
            // failed result.
            int result = SHFileOperation(ref shFile);
            if (result != 0)
                return (Failable)new Exception("SHFileOperation failed with code " + result);
        }
        catch (Exception ex)
        {
            return (Failable)ex;
        }
        return true;
    }

    public static Task<Failable> CopyFilesAsync(FilePath source, Folder target)
    {
        // The shell reads these paths as lists ending in a double null. Marshaling adds one
        // terminator and the appended \0 supplies the other.
        var _source = (string)source + "\0";
        var _target = target.Location + @"\" + "\0";
        return Task.Run(() => CopyFiles(_source, _target));
    }
}
