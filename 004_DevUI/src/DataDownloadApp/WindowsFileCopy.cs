/*
 * Copies files through the shell's SHFileOperation function, declaring the operation codes and the
 * marshaled struct it takes. CopyFiles fills a static struct and passes it by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace DataDownloadApp
{
    class WindowsFileCopy
    {
        /// <summary>
        /// The values match the shell's FO_ operation codes.
        /// </summary>
        public enum FO_Func : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004
        }

        /// <summary>
        /// Fields are marshaled in declaration order, so their order has to match the native
        /// structure. Strings go as Unicode to fit the Unicode import.
        /// </summary>
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FO_Func wFunc;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pFrom;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pTo;
            public ushort fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern int SHFileOperation([In] ref SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// Shared by every call to CopyFiles, which assigns only wFunc, pFrom and pTo.
        /// </summary>
        static SHFILEOPSTRUCT _ShFile;

        public static void CopyFiles(string sSource, string sTarget)
        {
            try
            {
                _ShFile.wFunc = FO_Func.FO_COPY;
                _ShFile.pFrom = sSource;
                _ShFile.pTo = sTarget;
                int result = SHFileOperation(ref _ShFile);
            }
            catch (Exception)
            {
            }
        }
    }
}
