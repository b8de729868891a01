/*
 * Text box helpers. Validators turn Caption into a Validation holding either a DateTime or int or
 * an error message built from FieldName, and a subscription swaps shortcut words for a date.
 */
using DevUI.Formating;

using System;
using NorleRo.Classes;
using NorleRo.Parsers;

namespace DevUI.WinForms
{
    public static class TextBoxBehavioursExtensions
    {
        public static Validation<DateTime> ValidateDate(this ITextBox self, string FieldName = "Field", bool canBeEmpty = false)
        {
            var input = self.Caption;
            // Only an exactly empty Caption counts as empty; with canBeEmpty it yields
            // default(DateTime), otherwise an error.
            if (input == "")
            {
                if (canBeEmpty)
                    return default(DateTime);
                else
                    return FieldName + " can not be empty";
            }
            var parsed = input.ParseDate();
            if (parsed is not DateTime value)
                return FieldName + " not recognized";
            else
                return value;
        }
        public static Validation<int> ValidateInt(this ITextBox self, string FieldName = "Field", bool canBeEmpty = false)
        {
            var input = self.Caption;
            if (input == "")
            {
                if (canBeEmpty)
                    return 0;
                else
                    return FieldName + " can not be empty";
            }
            // For FieldName "Age", Caption "12" gives 12, while "abc" gives "Age must be a
            // number".
            if (int.TryParse(input, out var result))
                return result;
            else
                return FieldName + " must be a number";
        }
        /// <summary>
        /// Setz für Shortcuts wie <code>today</code> das aktuelle Datum in die TextBox
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static IDisposable ReplaceDate(this ITextBox self)
        {
            // The date is taken once, when ReplaceDate is called, so a later "today" still inserts
            // that day's date.
            var today = (true, DateTime.Now.ToShortDateString());
            // Matches are exact and case-sensitive; any other text reports no replacement and
            // stays as typed.
            return self.ReplaceInput(input => input switch
            {
                "today" => today,
                "heute" => today,
                "now" => today,
                "..." => today,
                "000" => (true, new DateTime(2000, 1, 1).ToShortDateString()),
                _ => (false, ""),
            });
        }

        public static IDisposable ReplaceInput(this ITextBox self, PredicateGetter<string, string> isReplaced) =>
                self.Subscribe(input =>
                {
                    // Caption is only written when isReplaced reports a replacement.
                    if (isReplaced(input).TryGet(out var replacement))
                        self.Caption = replacement;
                });
    }
}
