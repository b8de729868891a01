/*
 * Captures and restores a control's caption, visibility, enabled state and click handler.
 * ControlState records one control when it is constructed, and ControlStateSnapshot does the same
 * for several controls and restores them in list order. RestoreStateOnExit wraps a capture in a
 * disposable, so a using block can change a control freely and have its earlier state put back
 * when the block ends.
 */
using DevUI.Extensions;
using DevUI.Formating;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.CleanUp;
using NorleRo.Classes;
using Button = System.Windows.Forms.Button;

namespace DevUI.WinForms
{
    public static class IControlExtensions
    {

        public static void SetCaption(this IControl self, string s)
        {
            self.Caption = s;
        }
        public static void SetCaption(this IControl self, FormatedString s)
        {
            self.Caption = s;
        }

        /// <summary>
        /// Both controls of the pair are captured at the moment of the call, and the returned
        /// action restores both.
        /// </summary>
        public static void SaveControlState(this (IControl, IControl) self, out System.Action restore)
        {
            var snap = new ControlStateSnapshot(self.Item1, self.Item2);
            restore = snap.Restore;
        }
        public static IDisposable RestoreStateOnExit(this IControl self)
        {
            self.SaveControlState(out var restore);
            return Disposables.Do(restore);
        }
        public static void SaveControlState(this IControl self, out System.Action restore)
        {
            var snap = new ControlState(self);
            restore = snap.Restore;
        }
    }


    public class ControlStateSnapshot
    {
        List<ControlState> controls = new List<ControlState>();
        public ControlStateSnapshot(params IControl[] args)
        {
            // The list built here replaces the one created by the field initializer.
            controls = args.Select(c => new ControlState(c)).ToList();
        }

        public void Restore()
        {
            controls.ForEach(c => c.Restore());
        }
    }
    public class ControlState
    {
        readonly IControl control;
        FormatedString Caption { get; set; }
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
        System.Action onClick = () => { };

        public ControlState(IControl control)
        {
            this.control = control;
            this.Caption = control.Caption;
            this.IsEnabled = control.IsEnabled;
            this.IsVisible = control.IsVisible;
            // Keeping the handler delegate lets Restore undo an OnClick binding, whose own
            // disposal would leave only an empty handler.
            this.onClick = control.OnClickHandler;
        }

        public void Restore()
        {
            // Each value is written back through the control's own setters, so a wrapper's Invoke
            // marshalling applies again.
            control.Caption = Caption;
            control.IsEnabled = IsEnabled;
            control.IsVisible = IsVisible;
            control.OnClickHandler = onClick;
        }
    }
}
