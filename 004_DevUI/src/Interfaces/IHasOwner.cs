/*
 * Exposes the HardwareIdentifier of the implementer's owner.
 */
using NorleRo.Types;

namespace DevUI.Interfaces
{
    public interface IHasOwner
    {
        HardwareIdentifier Owner { get; }
    }
}
