using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.FileSystem;

public static class Win32FileCopy
{
    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    static extern int SHFileOperation([In] ref SHFILEOPSTRUCT lpFileOp);

    /// <summary>
    /// One static struct is shared by every call, so concurrent copies overwrite each other's
    /// fields.
    /// </summary>
    static SHFILEOPSTRUCT _ShFile;

    public static Failable CopyFiles(string sSource, string sTarget)
    {
        try
        {
            _ShFile.wFunc = FO_Func.FO_COPY;
            _ShFile.pFrom = sSource;
            _ShFile.pTo = sTarget;
            // The shell's return code is not checked, so only a thrown exception turns into a
            // failed result.
            int result = SHFileOperation(ref _ShFile);
        }
        catch (Exception ex)
        {
            return (Failable)ex;
        }
        return true;
    }

    public static Task<Failable> CopyFilesAsync(FilePath source, Folder target)
    {
        // pFrom and pTo are handed to the shell as double-null-terminated lists, so one extra null
        // is appended here and the marshaller adds the second.
        var _source = (string)source + "\0";
        // The trailing backslash marks the target as a folder, so files are copied into it rather
        // than onto a file of that name.
        var _target = target.Location + @"\" + "\0";
        return Task.Run(() => CopyFiles(_source, _target));
    }
}
