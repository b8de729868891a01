using NorleRo.Logging;
using DevUI.Controls;
using DevUI.Dependencies;

namespace DevUI.UserControls;

/// <summary>
/// Parent stays unset until _setParent is called. A view signs and logs its own subscriptions,
/// so it is their log owner.
/// </summary>
public class BaseView : Component, ILog
{
   public bool LoggingEnabled { get; set; }
   protected ParentInfo Parent { get; private set; }
   internal void _setParent(ParentInfo info)
       => this.Parent = info;
}
