/*
 * Routes actions to a WinForms control's UI thread. ControlInvoker and GetInvoker expose this
 * routing as an Invoker delegate. InvokeOrCallOrWhatever hands each action to one shared helper.
 * The helper drops the action when the control is null, disposed or disposing. It runs the action
 * directly on the control's own thread, marshals it with Control.Invoke from another thread, and
 * defers it until HandleCreated when no handle exists yet. Exceptions from ControlInvoker.Invoke
 * and from the cross-thread invoke do not reach the caller.
 */
using NorleRo.Threading;

namespace DevUI.Controls;

public class ControlInvoker
{
    private readonly Control c;
    public static implicit operator Invoker(ControlInvoker ci) => ci.Invoke;

    public ControlInvoker(Control c)
    {
        this.c = c;
    }

    public void Invoke(Action action)
    {
        try
        {
            c.InvokeOrCallOrWhatever(action);
        }
        catch (Exception _)
        {
            
        }
    }
}

public static class InvokeExtensions
{
   public static Invoker GetInvoker(this Control c) => new ControlInvoker(c); 
    
    public static void InvokeOrCallOrWhatever(this Control control, Action action) => logic.WinformsInvoke(control, action);
    
   public static void InvokeOnHandleCreated(this Control c, Action a)
   {
       c.WhenHandleCreated(a);
   }

    static _winformsInvokeHelper logic = new();
    private class _winformsInvokeHelper
    {
        

        public void WinformsInvoke(Control control, Action action)
        {
            if (control == null || control.IsDisposed || control.Disposing)
                return;

            if (!control.IsHandleCreated)
            {
                executeAtSomePoint(control, action);
                return;
            }

            if (control.InvokeRequired)
            {
                try
                {
                    control.Invoke(action);
                }catch{}
                
            }
            else
            {
                action.Invoke();
            }
        }

        void executeAtSomePoint(Control control, Action action)
        {
            // The done flag makes the deferred action run at most once for this call, and only
            // once the handle exists.
            bool done = false;
            Action @do = () =>
            {
                if (control.IsHandleCreated && !done)
                {
                    done = true;
                    control.Invoke(action);
                }
            };

            control.WhenHandleCreated(@do);
            control.WhenHandleCreated(@do);
        }
    }
}
