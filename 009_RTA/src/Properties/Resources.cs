// The program's image resources. The original images are not part of the code base: each one is a
// plain placeholder of the size its name gives, filled with one colour.
using System.Drawing;

namespace ReleaseTransmitterApp.Properties
{
    internal static class Resources
    {
        internal static Bitmap Synenex_Aerospace_Logo___Horizontal => placeholder(400, 100);
        internal static Bitmap Logo => placeholder(64, 64);
        internal static Bitmap transfer_256x204 => placeholder(256, 204);
        internal static Bitmap folder_add_256x232 => placeholder(256, 232);
        internal static Bitmap usermanualIcon => placeholder(64, 64);

        private static Bitmap placeholder(int width, int height)
        {
            var image = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(image))
                graphics.Clear(SystemColors.ControlDark);
            return image;
        }
    }
}
