using NorleRo.Reactive;
using NorleRo.Logging;
using DevUI.Controls;
using DevUI.Dependencies;

namespace DevUI.UserControls;

/// <summary>
/// Parent stays unset until _setParent is called. A view signs and logs its own subscriptions,
/// so it is their log owner.
/// </summary>
public class BaseView : Component, ILog, IView
{
   public bool LoggingEnabled { get; set; }
   private readonly Signal updated = new();
   /// <summary>
   /// Raised when the view's state changed, so listeners read it again.
   /// </summary>
   public ISignal ViewUpdated => updated;
   protected void NotifyUpdate() => updated.Notify();
   protected ParentInfo Parent { get; private set; }
   internal void _setParent(ParentInfo info)
       => this.Parent = info;
}
