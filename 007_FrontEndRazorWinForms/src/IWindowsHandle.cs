/*
 * Exposes a native window handle as a pointer-sized integer.
 */
namespace FrontEnd.Razor.WinForms;

public interface IWindowsHandle{
  nint WindowHandle{get;}
}
