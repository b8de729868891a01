/*
 * Fluent helpers that return the object they are called on, so it can be stored or filled with
 * child controls inside an expression. RegisterAs writes the object, or a proxy built from it,
 * into a caller's variable by ref. The control helpers add children through panel container
 * interfaces.
 */
using DevUI.Controls;
using System;
using System.Windows.Forms;

namespace DevUI.Extensions
{
    public static class ControlRegisterExtension
    {
        public static TObj RegisterAs<TObj, TInterface>( this TObj self, ref TInterface interf) where TObj : TInterface
        {
            interf = self;
            return self;
        }
        /// <summary>
        /// Unlike the first overload, TObj need not implement TInterface; the proxy does the
        /// conversion.
        /// </summary>
        public static TObj RegisterAs<TObj, TInterface>(this TObj self, Func<TObj, TInterface> proxy, ref  TInterface interf)  
        {
            interf = proxy(self);
            return self;
        }

        public static TControl RegisterControl<TControl>(this TControl control, Control child) where TControl : Control, IPanelContainer
        {
            ((IPanelHolder)control).AddControl(child);
            return control;
        }
        public static TControl SetControls<TControl>(this TControl control, params Control[] controls) where TControl : Control, IPanelContainer
        {
            ((IPanelContainer)control).AddControls(controls);
            return control;
        }


    }
}
