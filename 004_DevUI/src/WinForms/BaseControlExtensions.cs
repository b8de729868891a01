/*
 * Extension helpers that route clicks through a control's single OnClickHandler slot. OnClick
 * replaces whatever handler was there. It returns a disposable that installs an empty handler, not
 * the previous one, so only one click binding is live per control. AsSignal and the argument
 * overload both build on this replacement.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public static class BaseControlExtensions
    {
        public static void InvokeOnClickIfEnabled(this IControl self)
        {
            // A disabled control ignores the call without running any handler.
            if (self.IsEnabled)
                self.OnClickHandler();
        }
        public static IDisposable OnClick<TArg>(
            this IControl self,
            Action<TArg> onClick,
            Getter<TArg> argument)
        {
            // The argument getter runs at click time, not at binding time, so each click sees its
            // current value.
            return self.OnClick(() => onClick(argument()));
        }

        public static IDisposable OnClick(this IControl self, System.Action onClick)
        {
            self.OnClickHandler = onClick;
            return Disposables.Do(() => self.OnClickHandler = () => { });
        }

        public static ISignal AsSignal(this IButton self)
        {
            ISignal signal = ISignal.Create(out var notify);
            self.OnClick(notify);
            return signal;
        }

        public static void Hide(this IControl self)
        {
            self.IsVisible = false;
        }

        public static void Hide(this IControl self, params IControl[] whoElse)
        {
            self.Hide();
            foreach (var w in whoElse)
            {
                w.Hide();
            };
        }
    }
}
