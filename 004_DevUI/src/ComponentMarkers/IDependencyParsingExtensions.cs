/*
 * Gathers a dependency's device-access task launchers by reflection, from two sources. The first
 * is the values of the public properties found for IDeviceAccessTaskLauncher. The second is the
 * DeviceAccess launcher of each public property found for IDeviceAccessController. The extension
 * method passes every call to one shared parser instance.
 */
using DallaDex.Communication;
using NorleRo.Reflexion;
using NorleRo.Reflexions;

namespace DevUI.ComponentMarkers;

public static class IDependencyParsingExtensions
{
    /// <summary>
    /// A single instance serves all calls; the parser keeps no fields, so calls share no data
    /// through it.
    /// </summary>
    private static DependencyParser_AccessLaunchers parser = new();
    public static IEnumerable<IDeviceAccessTaskLauncher> ScrapDefinedLaunchers(this IDependency self) => parser.ParseLaunchers(self);
}

public class DependencyParser_AccessLaunchers
{
    public IEnumerable<IDeviceAccessTaskLauncher> ParseLaunchers(IDependency self)
    {
        var direct = findDirectImplementations(self);
        var nested = findNestedImplementations(self);
        // Launchers found directly on the dependency come first, then those reached through its
        // controllers.
        return direct.Concat(nested);
    }
    private IEnumerable<IDeviceAccessTaskLauncher> findDirectImplementations(IDependency self) => self.GetType().GetProperties<IDeviceAccessTaskLauncher>(BindingFlagsSlim.Public).GetValues(self).Select(p => (IDeviceAccessTaskLauncher)p.Item2);
    /// <summary>
    /// Each controller property contributes exactly one launcher: the value of its DeviceAccess
    /// property.
    /// </summary>
    private IEnumerable<IDeviceAccessTaskLauncher> findNestedImplementations(IDependency self) => self.GetType().GetProperties<DallaDex.Processing.IDeviceAccessController>(BindingFlagsSlim.Public).GetValues(self).Select(p => (DallaDex.Processing.IDeviceAccessController)p.Item2).Select(c => c.DeviceAccess);
}
