/*
 * Arithmetic helpers on System.Drawing.Size that grow a size by another size or by a pixel count,
 * or stack two layouts vertically; since Size is a value type, each returns a new value and leaves
 * the receiver unchanged.
 */
using System.Drawing;

namespace DevUI.Extensions
{
    public static class SizeExtension
    {
        public static Size Copy(this Size me)
        {
            return new Size(me.Width, me.Height);
        }

        public static Size AddSizeExt(this Size me, Size other)
        {
            return new Size(me.Width + other.Width, me.Height + other.Height);
        }

        public static Size AddHeightExt(this Size me, Size other)
        {
            return new Size(me.Width, me.Height + other.Height);
        }

        public static Size AddHeightExt(this Size me, int height)
        {
            return new Size(me.Width, me.Height + height);
        }

        public static Size AddWidthExt(this Size me, Size other)
        {
            return new Size(me.Width + other.Width, me.Height);
        }

        public static Size AddWidthExt(this Size me, int width)
        {
            return new Size(me.Width + width, me.Height);
        }

        /// <summary>
        ///     Wählt die größere Breite.
        /// </summary>
        /// <param name="me"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static Size SetLargerWidth(this Size me, Size other)
        {
            if (me.Width > other.Width)
            {
                return me;
            }

            return new Size(other.Width, me.Height);
        }

        public static Size AddFormSizesExt(this Size me, Size other)
        {
            // Stacks other below me, so heights add and the wider width wins; e.g. 300x200 with
            // 250x100 gives 300x300 after AddHeightExt, and SetLargerWidth keeps 300.
            return me.AddHeightExt(other).SetLargerWidth(other);
        }

        /// <summary>
        /// Parameters come height first and width second, the reverse of Size's constructor;
        /// Add(10, 5) on 100x50 gives 105x60.
        /// </summary>
        public static Size Add(this Size self, int Height, int Width)
        {
            return new Size(self.Width + Width, self.Height + Height);
        }
    }
}
