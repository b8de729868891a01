/*
 * Builds the fonts used by tree views: a default font, a bold parent-node font and a value font,
 * the last two colored ControlDarkDark. TreeFonts.Create derives this set from a given default
 * font and Some uses Segoe at size 9. The parameterless TreeFontStyling constructor sets the same
 * Segoe 9 values, which an object initializer then replaces.
 */
using DevUI.Formating;

namespace DevUI.UserControls {

   internal static class TreeFontHack {

      public static Font RowHeight( Font current, int height ) {
         Font CreateFont( double size ) {
            return FontCreator.Create( current.FontFamily, 9 );
         }

         return height switch {
            <= 10 => CreateFont( 10 ),
            <= 20 => CreateFont( 15 ),
            <= 30 => CreateFont( 20 ),
            _ => CreateFont( 30 ),
         };
      }

   }
   public static class TreeFonts {

      /// <summary>
      /// Each access builds a new styling rather than returning a shared one.
      /// </summary>
      public static TreeFontStyling Some => Create( FontCreator.Create( FontFamilies.Segoe, 9 ) );

      public static TreeFontStyling Create( Font Default ) {
         FontFormat parentNodeFont = FontCreator.Styled( Default, FontStyle.Bold );
         parentNodeFont.Colored( SystemColors.ControlDarkDark );

         FontFormat valueFont = Default;
         valueFont.Colored( SystemColors.ControlDarkDark );


         // The initializer runs after the parameterless constructor, so the Segoe defaults set
         // there are replaced by the fonts derived from Default.
         return new TreeFontStyling() {
            DefaultFont = Default,
            ParentNodeFont = parentNodeFont,
            ValueFont = valueFont
         };
      }


   }

   /// <summary>
   /// As a record it compares by value and can be copied with a with expression to change a single
   /// font.
   /// </summary>
   public record TreeFontStyling {

      public Font DefaultFont { get; init; }

      public FontFormat ParentNodeFont { get; init; }

      public FontFormat ValueFont { get; init; }

      public TreeFontStyling() {
         DefaultFont = FontCreator.Create( FontFamilies.Segoe, 9 );
         ParentNodeFont = FontCreator.Styled( DefaultFont, FontStyle.Bold );
         ParentNodeFont.Colored( SystemColors.ControlDarkDark );

         ValueFont = DefaultFont;
         ValueFont.Colored( SystemColors.ControlDarkDark );
      }

   }

}
