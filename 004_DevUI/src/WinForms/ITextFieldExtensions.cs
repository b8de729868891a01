/*
 * Writes a sequence of strings to a text field joined by newline characters. Set clears the field
 * first, so it replaces the content instead of adding to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevUI.WinForms
{
    public static class ITextFieldExtensions
    {
        public static void Append(this ITextField self, IEnumerable<string> text) => self.Append(String.Join('\n', text));
        public static void Set(this ITextField self, IEnumerable<string> text)
        {
            self.Clear();
            self.Append(text);
        }
    }
}
