/*
 * Holds a settable DynamicScope for the implementer to use.
 */
using DevUI.UserControls.DeviceSearch;

namespace DevUI.UserControls
{
    public interface IScopeDependency
    {
        public DynamicScope Scope { get; set; }
    }

}
