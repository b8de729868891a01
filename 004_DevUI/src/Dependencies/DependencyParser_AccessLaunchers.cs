/*
 * Collects device access controls from an object's instance properties by reflection. Properties
 * matched as IDeviceAccessControl are taken directly, and properties matched as
 * IDeviceAccessController contribute their DeviceAccess value. In the result, the direct controls
 * come before the nested ones.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Communication;
using DallaDex.Processing;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace DevUI.Dependencies
{
    public class DependencyParser_AccessLaunchers
    {
        public IEnumerable<IDeviceAccessControl> ParseLaunchers(IDependency self)
        {
            IEnumerable<IDeviceAccessControl> direct = findDirectImplementations(self);
            IEnumerable<IDeviceAccessControl> nested = findNestedImplementations(self);
            return direct.Concat(nested);
        }

        private IEnumerable<IDeviceAccessControl> findDirectImplementations(IDependency self)
        {
            return self.GetType()
                        .GetProperties<IDeviceAccessControl>(BindingFlagsSlim.Instance)
                        .GetValues(self)
                        .Select(p => (IDeviceAccessControl)p.Item2!);
        }

        private IEnumerable<IDeviceAccessControl> findNestedImplementations(IDependency self)
        {
            return self.GetType()
                        .GetProperties<IDeviceAccessController>(BindingFlagsSlim.Instance)
                        .GetValues(self)
                        .Select(p => (IDeviceAccessController)p.Item2!)
                        .Select(c => c.DeviceAccess);
        }
    }
}
