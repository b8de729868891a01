/*
 * Formats a data request token's page count and page range as text.
 */
using NorleRo.Helpers;

namespace DallaDex.Data
{
    public static class RequestTokenNamingExtension
    {
        static NumerusString numerus => NumerusString.Regular("page");

        static string pageName(int amount) => $"{numerus.ToString(amount)}";

        /// <summary>
        /// The count comes first, then the singular or plural form of "page" chosen for that
        /// amount.
        /// </summary>
        public static string ToStringPageAmount(this DataRequestToken self) => $"{self.AmountPages} {pageName(self.AmountPages)}";

        public static string PageString(this DataRequestToken self, string singular, string plural)
        {
            int start = self.PageNumber;
            // The range is inclusive. PageNumber 3 with AmountPages 4 gives end 6, printed as the
            // plural word followed by "3 - 6". With AmountPages 1, only the singular word and the
            // start appear.
            int end = self.PageNumber + self.AmountPages - 1;
            return self.AmountPages == 1 ? $"{singular} {start}" : $"{plural} {start} - {end}";
        }
    }

}
