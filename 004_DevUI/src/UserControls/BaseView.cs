using DevUI.Controls;
using DevUI.Dependencies;

namespace DevUI.UserControls;

/// <summary>
/// Parent stays unset until _setParent is called.
/// </summary>
public class BaseView : Component
{
   protected ParentInfo Parent { get; private set; }
   internal void _setParent(ParentInfo info)
       => this.Parent = info;
}
