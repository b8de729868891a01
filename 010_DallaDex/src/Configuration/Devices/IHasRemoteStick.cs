/*
 * Exposes the remote stick that an implementing device carries.
 */
using DallaDex.Processing;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;

namespace DallaDex.Configuration.Devices
{
    public interface IHasRemoteStick
    {
        RFRemoteStick RemoteStick { get; }
    }
}
