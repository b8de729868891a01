/*
 * Data sink panel extended with a download task list, a download button and its message,
 * auto-retry and a hider for the sink.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DataDownload;

public interface IDataDownloadPanel : IDataSinkPanel
{
    IFlowControl DownloadTasks { get; }
    IButton DownloadButton { get; }
    ILabel DownloadButtonMessage { get; }
    ICheckBox AutoRetry { get; }
    ControlHider DataSinkHider { get; }
}
