/*
 * Delegate that builds a panel's content for an ID and returns it with its subscription.
 */
using System;
using System.Windows.Forms;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.Bindings
{
    public delegate (Control content, IDisposable subscription) TreePanelDisplay(IHasID id, Getter<Control> invoker);
}
