/*
 * Chooses whether a processing bar shows a progress bar or info.
 */
namespace DevUI.UserControls.ApplyMagnet
{
    public enum ProcessingBarType
    {
        ProgressBar,
        Info, 
    }
}
