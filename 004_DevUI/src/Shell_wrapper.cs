/*
 * Declares a managed copy of the Win32 shell file-operation structure and its move, copy, delete
 * and rename codes.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout keeps the fields in native order, so they must not be reordered.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
struct SHFILEOPSTRUCT {
    public IntPtr hwnd;
    public FO_Func wFunc;
    [MarshalAs(UnmanagedType.LPWStr)] public string pFrom;
    [MarshalAs(UnmanagedType.LPWStr)] public string pTo;
    public ushort fFlags;
    public bool fAnyOperationsAborted;
    public IntPtr hNameMappings;
    [MarshalAs(UnmanagedType.LPWStr)] public string lpszProgressTitle;
}

enum FO_Func : uint {
    FO_MOVE = 0x1,
    FO_COPY = 0x2,
    FO_DELETE = 0x3,
    FO_RENAME = 0x4
}
