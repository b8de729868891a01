using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Communication;

namespace DevUI.Dependencies
{
    public static class IDependencyParsingExtensions
    {
        /// <summary>
        /// A single shared parser; it keeps no state between calls.
        /// </summary>
        static DependencyParser_AccessLaunchers parser = new();

        /// <summary>
        /// Filters all <see cref="IDeviceAccessControl"/> from the <paramref name="self"/> object, searching its property fields.
        /// </summary>
        public static IEnumerable<IDeviceAccessControl> ScrapDefinedLaunchers(this IDependency self)
        {
            // Returns a lazy sequence of direct controls first, then those nested in controllers.
            return parser.ParseLaunchers(self);
        }
    }
}
