using System.Drawing;

namespace RTA;

/// <summary>
/// The application's colours: the blue of its title bar, bars and links, a darker blue for
/// titles and menu text, a bright blue that marks an active filter, and the light text colour
/// drawn on the blue.
/// </summary>
public static class AppColors
{
   public static Color SynenexBlue       { get; } = Color.RoyalBlue;
   public static Color SynenexBlueDark   { get; } = Color.MidnightBlue;
   public static Color SynenexBrightBlue { get; } = Color.LightSkyBlue;
   public static Color SynenexText       { get; } = Color.White;
}
