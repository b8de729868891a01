/*
 * A download task panel is a state machine over DownloadTaskState and exposes delete and clear
 * buttons, a progress bar and two labels.
 */
using DevUI.Controls;
using DevUI.WinForms;
using System.ComponentModel.Design;

namespace DevUI.UserControls.DataDownload;

public interface IDownloadTaskPanel : IStateMachine<DownloadTaskState>
{
    IButton DeleteButton { get; }
    IProgressBar Progress { get; }
    ILabel ProgressLabel { get; }
    ILabel StatusLabel { get; }
    IButton ClearButton { get; }
}
