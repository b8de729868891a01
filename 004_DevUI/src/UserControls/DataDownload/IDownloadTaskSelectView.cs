/*
 * Reports the current choice as a tuple of the selected entry and its task options panel.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.UserControls.DataDownload
{
    public interface IDownloadTaskSelectView
    {
        (IEntry Selected, IDownloadTaskPanel Options) CurrentlySelected { get; }
    }
}
