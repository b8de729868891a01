/*
 * Wraps a WinForms control so that actions meant for it are passed to InvokeOrCallOrWhatever, and
 * stops passing them once the control's handle has been destroyed.
 */
using DevUI.Controls;
using DevUI.Formating;
using System.Reactive.Disposables;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Parsers;

namespace DevUI.WinForms
{
    public class ControlBase : IOwner
    {
        internal readonly Control Underlying;
        private bool handleDistroyed = false;

        public ControlBase(Control control)
        {
            // The flag is set when the handle goes away, so later Invoke calls drop the action
            // instead of reaching a control that no longer has a window.
            control.HandleDestroyed += (ss, ee) =>
            {
                handleDistroyed = true;
            };
            this.Underlying = control;
        }

        public virtual void Invoke(Action action)
        {
            if (handleDistroyed == false)
                try
                {
                    Underlying.InvokeOrCallOrWhatever(action);
                }
                catch (Exception err)
                {

                }
        }
        /// <summary>
        /// The argument is captured in a closure and handed to the plain Invoke, so the same handle
        /// check applies.
        /// </summary>
        public void Invoke<TArg>(TArg arg, Action<TArg> action)
        {
            Invoke(() =>
            {
                action.Invoke(arg);
            });
        }

        public bool LoggingEnabled { get; set; }
    }
}
