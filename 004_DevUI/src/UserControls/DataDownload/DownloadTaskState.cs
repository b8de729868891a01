/*
 * States a download task panel can switch to: Setup, Progress and Completed.
 */
namespace DevUI.UserControls.DataDownload;

public enum DownloadTaskState
{
    Setup,
    Progress,
    Completed
}
