/*
 * Collects the values of a dependency's instance properties found for IDeviceAccessTaskLauncher
 * into a DeviceAccessTaskLauncherComposite.
 */
using DevUI.UserControls;
using DevUI.GUI_Elements;
using DallaDex.Communication;
using NorleRo.Reflexion;

namespace DevUI.Forms
{
    public static class ViewFactory
    {
        public static BaseView Processing(IProcessingPanel panel, object dependency)
        {
            // The "as" cast yields null for any value that is not an IDeviceAccessTaskLauncher.
            var launchers = dependency.GetType()
                .GetProperties<IDeviceAccessTaskLauncher>(BindingFlagsSlim.Instance)
                .GetValues(dependency).Select(result => result.Item2 as IDeviceAccessTaskLauncher);

            var access = new DeviceAccessTaskLauncherComposite();
            access.AddRange(launchers.ToArray());

            return new BaseView();
        }
    }
}
