/*
 * Shortcuts for reading an ITextBox's text and subscribing to changes of its Input, alone or for
 * two or three boxes with one callback.
 */
using NorleRo.Extensions;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public static class UserInputExtensions
    {
        public static string Text(this ITextBox self)
        {
            // The FormatedString caption is returned as a string through its conversion.
            return self.Caption;
        }

        public static IDisposable Subscribe(this ITextBox self, Action<string> onChanged)
        {
            return self.Input.Subscribe(onChanged);
        }

        public static IDisposable OnChanged(this (ITextBox TextBox1, ITextBox TextBox2) self, Action onChanged)
        {
            // Both boxes' Changed streams are handed as a tuple to the Subscribe extension from
            // the imported libraries, with one shared callback.
            return (self.TextBox1.Input.Changed, self.TextBox2.Input.Changed).Subscribe(onChanged);
        }

        public static IDisposable OnChanged(this (ITextBox TextBox1, ITextBox TextBox2, ITextBox TextBox3) self, Action onChanged)
        {
            return (self.TextBox1.Input.Changed, self.TextBox2.Input.Changed, self.TextBox3.Input.Changed).Subscribe(onChanged);
        }

    }
}
