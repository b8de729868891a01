/*
 * Scales sizes and sorts the primary screen's working area into one of three resolution classes.
 */
using System.Windows.Forms;
namespace DevUI.Formating;

public static class ScreenResolutionQuery
{
    public static Size Factor(Size orignal, double scale)
    {
        // The cast truncates: 1920x1080 at 1.5 gives 2880x1620, and a width of 100 at 0.333 gives
        // 33.
        return new Size((int)(orignal.Width * scale), (int)(orignal.Height * scale));
    }

    public static Resolution CurrentResolution
    {
        get
        {
            var screen = Screen.PrimaryScreen;

            // The working area excludes areas such as the taskbar, so a 1920x1080 screen reports
            // less than its full height.
            var size = screen.WorkingArea;
            var width = size.Width;
            var height = size.Height;

            // Height is checked first. Any height up to 1080 is HD whatever the width, a 3840x2100
            // area is 4K, and a 2560x1400 area is 2k.
            if (height <= 1080)
                return Resolution.ResHD;
            else if (width > 3000)
                return Resolution.Res4K;
            else
                return Resolution.Res2k;
        }
    }
}
