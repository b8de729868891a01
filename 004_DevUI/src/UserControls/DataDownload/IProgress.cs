/*
 * Reports current and total positions and a percent value as integers.
 */
using NorleRo.Interfaces;

namespace DevUI.UserControls.DataDownload
{
    public interface IProgress
    {
        int CurrentPosition { get; }
        int TotalPosition { get; }
        int Percent { get; }
    }
}
