/*
 * Reads a form's live size and location and picks a spot to open one form over another. Compare
 * sorts the child by the MathHelper.Percent values for width and height. It is Window when wider
 * or taller than the parent, or when both values are 80 or more. Near in width only gives Strip
 * when the height value is 30 or less, otherwise Box; near in height only gives Column; anything
 * else gives Box. GetGoodLocation places Window and Column at the parent's location, Strip at the
 * parent's left edge centred vertically, and Box centred on both axes.
 */
using NorleRo.SystemClasses;

namespace DevUI.Controls;

public sealed class FormDimensions
{
    private readonly Form form;

    public bool HasValue => form.IsHandleCreated;
    public Size Size => form.Size;
    public Point Location => form.Location;

    public FormDimensions(Form form)
    {
        this.form = form;
    }
}

public static class FormDimensionsExtensions
{
    enum compare { Strip, Box, Column, Window}
    private static compare Compare(FormDimensions self, FormDimensions parent)
    {
        if (parent.Size.Width < self.Size.Width)
            return compare.Window;
        if (parent.Size.Height < self.Size.Height)
            return compare.Window;

        var widthPercent = MathHelper.Percent(parent.Size.Width, self.Size.Width);
        var heightPercent = MathHelper.Percent(parent.Size.Height, self.Size.Height);

        bool closeWidth = widthPercent >= 80;
        bool closeHeight = heightPercent >= 80;

        return (closeWidth, closeHeight) switch
        {
            (true, true) => compare.Window,
            (true, false) => heightPercent <= 30 ? compare.Strip : compare.Box,
            (false, true) => compare.Column,
            (false, false) => compare.Box,
        };
    }
    public static Point GetGoodLocation(this FormDimensions self, FormDimensions parent)
    {
        var pos = Compare(self, parent);

        if (pos is compare.Window or compare.Column) //either window, or a verically long window
            return parent.Location;

        // Each half is divided separately in integers: parent height 601 and child 201 give 300 -
        // 100 = 200 below the parent's top.
        var heightPlacement = parent.Size.Height / 2 - self.Size.Height / 2;
        var height = parent.Location.Y + heightPlacement;

        if (pos is compare.Strip)
            return new(parent.Location.X, height);

        // Example: parent at X 100 with width 800 and a child of width 400 give (800 - 400) / 2 =
        // 200, so X = 300.
        var widthPlacement = (parent.Size.Width - self.Size.Width) / 2;
        var width = parent.Location.X + widthPlacement;

        return new(width, height);
    }

    public static FormDimensions Dimensions(this Form self) => new(self);
}
