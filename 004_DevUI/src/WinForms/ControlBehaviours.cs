/*
 * Link-label shortcuts launch a URL or a mail address through explorer when the label is clicked.
 * An adapter presents a check box's checked state as a changeable value driven by its
 * CheckedChanged signal.
 */
using DevUI.Extensions;
using DevUI.Formating;
using Serilog;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;
using Control = System.Windows.Forms.Control;

namespace DevUI.WinForms
{
    public static class ILinkLabelExtensions
    {
        public static void OpenWebsite(this ILinkLabel self, string http_s_URL)
        {
            // A null URL becomes an empty argument, and like every OnClick binding this replaces
            // the label's previous click handler.
            self.OnClick(() => Process.Start("explorer", http_s_URL ?? ""));
        }

        public static void OpenMail(this ILinkLabel self, string mailAddress)
        {
            self.OnClick(() => { Process.Start("explorer", $"mailto:{mailAddress}"); });
        }
    }

    public static class ICheckBoxExteneions
    {
        public static ICanChange<bool> AsChangeable(this ICheckBox self)
        {
            // The value is read from IsChecked each time, and the signal only announces that it
            // changed.
            return new TransitiveChangable<bool>(self.CheckedChanged.AsSignal(), () => self.IsChecked);
        }
    }
}
