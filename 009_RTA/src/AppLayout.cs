using System.Drawing;
using System.Windows.Forms;
using DevUI.Formating;

namespace RTA;

/// <summary>
/// The title look shared by the panels: the title font in the application's dark blue.
/// </summary>
public static class AppLayout
{
   /// <summary>
   /// Each read creates a new Font; callers size or style it from here.
   /// </summary>
   public static Font TitleFont => FontCreator.Create(FontFamilies.Segoe, 10);

   public static void LayoutTitleApply(Label title)
   {
      title.Font = TitleFont;
      title.ForeColor = AppColors.SynenexBlueDark;
   }

   public static void ApplyTitleLayout((Label, Label) titles)
   {
      LayoutTitleApply(titles.Item1);
      LayoutTitleApply(titles.Item2);
   }
}
