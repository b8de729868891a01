/*
 * Wraps WinForms dialogs: message boxes, an Explorer launcher, folder, open and save pickers, and
 * a helper that shows a UserControl in its own window. Each picker shows its dialog on a new STA
 * thread and returns a Task that blocks a pool thread on Join. The Task then passes the chosen
 * path, or an empty string on cancel or exception, through PathHelper.ConvertToAppConvention.
 * SaveBinFileDialog builds on SaveFileDialog and forces the .binv2 extension.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevUI.WinForms;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DevUI.Forms;
public class FileDialogArgs
{
    public string InitialDirectory { get; set; }
    /// <summary>
    /// Uses the WinForms label|pattern filter format.
    /// </summary>
    public string Filter { get; set; } = "BinFile|*.binv2";
    public string FileNameSuggestion { get; set; }
}


public static class FileTypeFilter
{
    public static string TextFile { get; } = "Textfile |*.txt";
}

public static class FileDialogs
{
    #region Open FileDialog
    public static void OpenFileExplorer(FilePath path)
    {
        // Only directories are opened, so a file path does nothing. Separators are set to
        // backslashes before the path is handed to explorer.exe.
        if (path.IsDirectory())
        {
            Process.Start("explorer.exe", path.SetSeperator(@"\"));
        }
    }
    #endregion

    #region Message- & Warning FileDialogs

    public static DialogResult ShowDebug(string message)
    {
        return MessageBox.Show(message, "Debug Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public static DialogResult ShowWarning(string title, string message)
    {
        // OKCancel lets the caller see whether the user backed out.
        return MessageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
    }

    public static DialogResult ShowError(string title, string message)
    {
        return MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    #endregion

    #region Save FileDialog
    public static Task<string> SelectFolder(string title, string initalPath = "")
    {

        // An empty initalPath falls back to the working directory.
        FolderBrowserDialog dialog = new FolderBrowserDialog();
        dialog.SelectedPath = initalPath != "" ? initalPath : Directory.GetCurrentDirectory();
        dialog.Description = title;
        dialog.UseDescriptionForTitle = true;

        string result = "";
        Thread t = new Thread(() =>
        {
            try
            {
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    result = dialog.SelectedPath;
                }
            }
            catch (Exception)
            {
            }
        });

        // Common dialogs need a single-threaded apartment, so the thread is set to STA before it
        // starts.
        t.SetApartmentState(ApartmentState.STA);
        t.Start();

        // Join ensures result holds the dialog's answer before it is read.
        return Task.Run(() =>
        {
            t.Join();
            return PathHelper.ConvertToAppConvention(result);
        });
    }

    public static Task<string> OpenFileDialogBinV2(string title)
    {
        return OpenFileDialog(title, "BinFile|*.binv2");
    }

    public static Task<string> OpenFileDialogBinFile(string title)
    {
        return OpenFileDialog(title, "BinFile|*.bin");
    }

    public static Task<string> OpenFileDialogBinFile(string title, FilePath initDirectory)
    {
        return OpenFileDialog(title, "BinFile|*.bin", initDirectory);
    }

    public static async Task<string> SaveBinFileDialog(string title, FilePath? initDirectory = null)
    {
        // A null initDirectory is passed on as a null string, and SaveFileDialog then falls back to
        // the working directory.
        var saveFilepath = (FilePath)await SaveFileDialog(title, "", "BinFile|*.binv2", initDirectory is null ? null : (string)initDirectory);

        // An empty result, from cancel or error, skips the check. Otherwise a path whose
        // GetExtension is not .binv2 gets .binv2 appended, so x.bin becomes x.bin.binv2.
        if ((string)saveFilepath != "")
        {
            if (saveFilepath.GetExtension() != ".binv2")
                return (string)saveFilepath + ".binv2";
        }

        return (string)saveFilepath;
    }

    public static Task<string> SaveFileDialog(string title, string filename, string filter, string initDirectory = "")
    {
        // Only null is replaced; an empty string reaches the dialog unchanged.
        initDirectory ??= Directory.GetCurrentDirectory();

        string result = "";
        Thread t = new Thread(() =>
        {
            try
            {
                var saveFileDialog = new SaveFileDialog()
                {
                    FileName = filename,
                    Filter = filter,
                    Title = title,
                    InitialDirectory = initDirectory
                };
                // Cancel, or any other dialog result, gives an empty string.
                result = DialogResult.OK == saveFileDialog.ShowDialog() ?
                    saveFileDialog.FileName : "";
            }
            catch
            {
            }
        });

        t.SetApartmentState(ApartmentState.STA);
        t.Start();

        return Task.Run(() =>
        {
            t.Join();
            return PathHelper.ConvertToAppConvention(result);
        });
    }

    public static Task<string> OpenFileDialog(string title, string filter, FilePath? initDirectory = null)
    {
        if (initDirectory is null)
        {
            initDirectory = (FilePath)Directory.GetCurrentDirectory();
        }
        else if (!initDirectory.IsDirectory())
            initDirectory = (FilePath)initDirectory.GetParentDirectory();

        string result = "";
        Thread t = new Thread(() =>
        {
            try
            {
                var saveFileDialog = new OpenFileDialog()
                {
                    Filter = filter,
                    Title = title,
                    InitialDirectory = (string)initDirectory
                };

                result = DialogResult.OK == saveFileDialog.ShowDialog() ?
                    saveFileDialog.FileName : "";
            }
            catch
            {
            }
        });

        t.SetApartmentState(ApartmentState.STA);
        t.Start();

        return Task.Run(() =>
        {
            t.Join();
            return PathHelper.ConvertToAppConvention(result);
        });
    }
    #endregion


    /// <summary>
    /// The form is shown non-modally and the method returns at once. The completable becomes
    /// complete when the form closes.
    /// </summary>
    public static ICompletable Show(this UserControl control, string title)
    {
        var form = new SingleControlForm(control, title, FormStartPosition.CenterScreen) { FormBorderStyle = FormBorderStyle.SizableToolWindow };

        var completable = new NorleRo.Interfaces.Completable();

        form.FormClosed += (ss, ee) => completable.SetCompleted(true);
        form.Show();

        return completable;
    }
}
