/*
 * Connects a data sink panel's filename box, subfolder checkbox and directory link to update
 * notifications, so the owner can re-read FilePath. The directory starts at the user's desktop.
 * Clicking it opens a folder dialog seeded with the current link, and a non-empty choice replaces
 * the link. FilePath runs validation on every read and is not cached.
 */
using DevUI.Forms;
using DevUI.GUI_ControlTypes;
using DallaDex;
using DallaDex.Processing;
using NorleRo.Reactive;
using System;
using static DallaDex.ValidationOld;

namespace DevUI.UserControls.DataDownload
{
    public class DataSinkView : BaseView
    {
        private readonly IDataSinkPanel panel;
        private readonly IEvaluate<string> eval;
        public ValidationOld<string> FilePath => validatePath();

        public DataSinkView(IDataSinkPanel panel, IEvaluate<string> pathEvaluation)
        {
            this.panel = panel;
            eval = pathEvaluation;
            panel.Filename.Input.Subscribe(t =>
            {
                ValidationOld<string> validation = validatePath(t);
                NotifyUpdate();
            });
            panel.CreateSubfolder.CheckedChanged.Subscribe(check =>
                NotifyUpdate()
            );
            // The full path is the link target, and "Desktop" is only the caption shown.
            panel.Directory.SetLink(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Desktop");
            panel.Directory.OnClickHandler = async () =>
            {
                string result = await DialogForms.OpenFolderDialog("Select Output Folder", panel.Directory.Link);
                // An empty result leaves the previous directory in place.
                if (result != "")
                {
                    // Only the caption is shortened; Directory.Link keeps the full path, which
                    // later dialogs and getPath read.
                    panel.Directory.SetLink(result, DallaDex.PathHelper.Shorten(result, 1, true));
                }
                // The update fires even when the directory did not change.
                NotifyUpdate();
            };
        }

        private ValidationOld<string> validatePath() => validatePath(getPath());

        private ValidationOld<string> validatePath(string path)
        {
            return null;
        }

        private string getPath()
        {
            // A missing link is treated as an empty directory.
            string directory = panel.Directory.Link ?? "";
            return "";
        }
    }

}
