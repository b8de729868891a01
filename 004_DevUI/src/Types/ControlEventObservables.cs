/*
 * Attaches a click callback to a control; disposing the returned handle detaches it.
 */
using NorleRo;
using NorleRo.CleanUp;

namespace DevUI.Types;

public static class ControlEventObservables
{
  public static IDisposable OnClick(this Control control, Action onClick)
  {
    EventHandler handler = (ss, ee) => onClick();

    control.Click += handler;
    return Disposables.Do(() => control.Click -= handler);
  }

}
