/*
 * Declares a call that resets the download task panel's state.
 */
namespace DevUI.UserControls
{
    public interface IDownloadTaskPanelView
    {
        void ResetState();


    }
}
