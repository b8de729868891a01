/*
 * Gives the host page path, or a failure explaining its absence.
 */
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace FrontEnd.Razor.WinForms.Classes;

public interface IHostPageProvider{
  Failable<FilePath> GetHostPage();
}
