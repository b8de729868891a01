/*
 * Static helpers for message boxes, for folder, open and save dialogs, and for showing a user
 * control in a tool window. Each folder or file dialog is shown on a new thread set to a
 * single-threaded apartment. The chosen path comes back through a captured local. An empty string
 * means the dialog was cancelled or an exception in the thread was swallowed. The file dialogs
 * block the caller until the thread ends. The folder dialog instead returns a task that waits for
 * the thread on the thread pool.
 */
using DevUI.WinForms;

namespace DevUI.Forms
{
    public static class DialogForms
    {
        /// <summary>
        /// Returns OK or Cancel, so callers can treat the warning as a confirmation.
        /// </summary>
        public static DialogResult ShowWarning(string title, string message) => MessageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        public static DialogResult ShowError(string title, string message) => MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        public static Task<string> OpenFolderDialog(string title, string initalPath = "")
        {
            var dialog = new FolderBrowserDialog();
            // An empty initial path falls back to the process's current working directory.
            dialog.SelectedPath = initalPath != "" ? initalPath : Directory.GetCurrentDirectory();
            dialog.Description = title;
            dialog.UseDescriptionForTitle = true;
            var result = "";
            var t = new Thread(() =>
            {
                try
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                        result = dialog.SelectedPath;
                }
                catch { }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // The thread is joined on the thread pool rather than on the caller. The result, empty
            // or not, is passed to ConvertToAppConvention with a backslash separator.
            return Task.Run(() =>
            {
                t.Join();
                return DallaDex.PathHelper.ConvertToAppConvention(result, "\\");
            });
        }

        /// <summary>
        /// Filters use the "label|pattern" form; these variants restrict selection to one file
        /// extension.
        /// </summary>
        public static string OpenFileDialogBinV2(string title) => OpenFileDialog(title, "BinFile|*.binv2");
        public static string OpenFileDialogBinFile(string title) => OpenFileDialog(title, "BinFile|*.bin");
        public static string OpenFileDialogBinFile(string title, string initDirectory) => OpenFileDialog(title, "BinFile|*.bin", initDirectory);
        public static string SaveFileDialog(string title, string filename, string filter, string initDirectory = "")
        {
            // As with the other dialogs, an empty directory means the current working directory.
            if (initDirectory == "") initDirectory = Directory.GetCurrentDirectory();
            string result = "";
            var t = new Thread(() => 
            {
                try
                {
                    var saveWindow = new SaveFileDialog();
                    saveWindow.FileName = filename;
                    saveWindow.Filter = filter;
                    saveWindow.Title = title;
                    saveWindow.InitialDirectory = initDirectory;
                    // Cancelling gives an empty string rather than the preset file name.
                    result = saveWindow.ShowDialog() == DialogResult.OK ? saveWindow.FileName : "";
                }
                catch
                {
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Join blocks the caller until the user closes the dialog.
            t.Join();
            return result;
        }
        public static string OpenFileDialog(string title, string filter, string initDirectory = "")
        {
            if (initDirectory == "") initDirectory = Directory.GetCurrentDirectory();
            var result = "";
            var t = new Thread(() =>
            {
                try
                {
                    var openFile = new OpenFileDialog();
                    openFile.Filter = filter;
                    openFile.Title = title;
                    openFile.InitialDirectory = initDirectory;
                    result = openFile.ShowDialog() == DialogResult.OK ? openFile.FileName : "";
                }
                catch
                {
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            return result;
        }

        /// <summary>
        /// Shows the control in a non-modal, resizable tool window centred on screen. The returned
        /// completable is set when the window closes, so callers can react to closing without
        /// blocking.
        /// </summary>
        public static NorleRo.Interfaces.ICompletable Show(this UserControl control, string title)
        {
            var form = new SingleControlForm(control, title, FormStartPosition.CenterScreen) { FormBorderStyle = FormBorderStyle.SizableToolWindow };
            var result = new NorleRo.Interfaces.Completable();
            form.FormClosed += (ss, ee) => result.SetCompleted();
            form.Show(); return result;
        }
    }
}
