/*
 * Static helpers for shell and message-box interaction and for folder, open and save dialogs. Each
 * picker dialog is created and shown on its own STA thread. The returned Task waits for that
 * thread on a pool thread, then converts the chosen path with PathHelper.ConvertToAppConvention.
 * Cancelling or any exception inside the dialog thread leaves the result as an empty string. The
 * .bin wrappers only fix the filter, and SaveBinFileDialog also makes sure the name ends in
 * ".binv2".
 */
using NorleRo.FileSystem;

namespace FrontEnd.Razor.WinForms.Dialogs;
using System.Windows.Forms;
public static class FileDialogs
{
    //https://stackoverflow.com/questions/2128797/what-exactly-is-stathread/
    //https://stackoverflow.com/questions/346323/threads-in-gui-application
   //https://stackoverflow.com/questions/19945256/accessing-ui-objects-via-wndproc-in-windows-forms
   
   public static void OpenFileExplorer(FilePath path)
   {
       // Nothing happens for a path that is not a directory. The path is quoted so spaces survive,
       // and its separators are switched to backslashes for Explorer.
       if (path.IsDirectory()) 
           System.Diagnostics.Process.Start("explorer.exe", "\"" + path.SetSeperator(@"\") + "\"");  
   }
   /// <summary>
   /// Fixed "Debug Message" caption with only an OK button.
   /// </summary>
   public static DialogResult ShowDebug(string message) 
       => MessageBox.Show(message, "Debug Message" , MessageBoxButtons.OK, MessageBoxIcon.Information);
               
   /// <summary>
   /// OK and Cancel are offered so the caller can branch on the returned DialogResult.
   /// </summary>
   public static DialogResult ShowWarning(string title, string message) 
       => MessageBox.Show(message,title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
   /// <summary>
   /// Only an OK button, shown with the warning icon.
   /// </summary>
   public static DialogResult ShowError(string title, string message) 
       => MessageBox.Show(message,title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               
   public static Task<string> OpenFolderDialog(string title,string initalPath="")
   {
       //Using a Form on a MTA Thread will throw an COM initialization Exception.
       //WInForms messages need to be checked a whole Windows Thread
       //WInForms apartment is not initialized correctly on the first pass.
       //This means the the Form must be opened at least once before the Dispatch method can run
               
       //https://stackoverflow.com/questions/1782687/error-in-ole-initialization-0x800401f0-when-opening-a-dialog-box
       //https://stackoverflow.com/questions/57117818/fileopendialog-throws-ole-initialization-error

       FolderBrowserDialog dialog = new FolderBrowserDialog();
       // An empty initalPath starts the dialog at the process's current working directory.
       dialog.SelectedPath = initalPath != "" ? initalPath : Directory.GetCurrentDirectory();
       dialog.Description = title;
       dialog.UseDescriptionForTitle = true; 

       

       // The dialog thread writes this value, and the Join below makes sure it is read only after
       // that thread has finished.
       string results="";
       var t = new System.Threading.Thread(() =>
       {
           try
           {
               // Only OK stores a path, so Cancel or a closed dialog returns the converted empty
               // string.
               if (dialog.ShowDialog() == DialogResult.OK)
                   results = dialog.SelectedPath;
           }
           catch (Exception e)
           {
               
           }
       });

       // The apartment state must be set before Start, because it cannot be changed once the
       // thread is running.
       t.SetApartmentState(System.Threading.ApartmentState.STA);
       t.Start();
       
       
       // Join happens inside Task.Run, so an awaiting caller is not blocked while the dialog is
       // open.
       return Task.Run(() =>
       {
           t.Join();
           return PathHelper.ConvertToAppConvention(results, "\\");
       });
   }
   

   /// <summary>
   /// Filters use the "label|pattern" form, so only *.binv2 files are listed here.
   /// </summary>
   public static Task<string> OpenFileDialogBinV2(string title) =>
       OpenFileDialog(title, "BinFile|*.binv2");
   public static Task<string> OpenFileDialogBinFile(string title) =>
           OpenFileDialog(title, "BinFile|*.bin");
   public static Task<string> OpenFileDialogBinFile(string title, FilePath initDirectory) =>
       OpenFileDialog(title, "BinFile|*.bin", initDirectory);
               
               
               
   public static async Task<string> SaveBinFileDialog(string title, FilePath? initDirectory = null)
   {
       // A null directory is passed on as null, which SaveFileDialog replaces with the current
       // directory.
       var value = (FilePath)await SaveFileDialog(title, "", "BinFile|*.binv2", initDirectory is null ? null : (string)initDirectory);
       // For example, "C:\data\run" becomes "C:\data\run.binv2", a name already ending in ".binv2"
       // stays the same, and a cancelled dialog's empty string stays empty.
       if ((string)value != "" && value.GetExtension() != ".binv2")
           return (string)value + ".binv2";
       return (string)value;
   }
   public static Task<string> SaveFileDialog(string title, string filename,string filter, string initDirectory="")
   {
       // Only null is replaced. The default empty string is passed to the dialog unchanged.
       if (initDirectory is null)
       {
           initDirectory = Directory.GetCurrentDirectory();
       }
       
       string result = "";
       var t = new System.Threading.Thread(() =>
       {
           try
           {
               // The dialog is created on the STA thread itself, and the thread's own try block
               // absorbs any failure.
               SaveFileDialog fileDialog = new();
               fileDialog.FileName = filename;
               fileDialog.Filter = filter;
               fileDialog.Title = title;
               fileDialog.InitialDirectory = initDirectory;
               result = fileDialog.ShowDialog() == DialogResult.OK ? fileDialog.FileName : "";
 
           }
           catch
           {
               // ignored
           }
       });

       t.SetApartmentState(System.Threading.ApartmentState.STA);
       t.Start();
       return Task.Run(() =>
       {
           t.Join();
           return PathHelper.ConvertToAppConvention(result, "\\");
       });
   }
   public static Task<string> OpenFileDialog(string title, string filter, FilePath? initDirectory = null)
   {
       // A null directory becomes the current working directory. A path to a file is reduced to
       // its parent folder, so "C:\data\a.bin" starts the dialog in "C:\data".
       if (initDirectory is null) initDirectory = (FilePath)Directory.GetCurrentDirectory();
       else if (initDirectory.IsDirectory() == false)
           initDirectory = (FilePath)initDirectory.GetParentDirectory();
       
       
       string result = "";
       var t = new System.Threading.Thread(() =>
       {
           try
           {
               OpenFileDialog fileDialog = new();
               fileDialog.Filter = filter;
               fileDialog.Title = title;
               fileDialog.InitialDirectory = (string)initDirectory;
               // FileName holds the full path of the selected file.
               result = fileDialog.ShowDialog() == DialogResult.OK ? fileDialog.FileName : "";
 
           }
           catch
           {
               // ignored
           }
       });

       t.SetApartmentState(System.Threading.ApartmentState.STA);
       t.Start();
       return Task.Run(() =>
       {
           t.Join();
           return PathHelper.ConvertToAppConvention(result, "\\");
       });
   }
}
