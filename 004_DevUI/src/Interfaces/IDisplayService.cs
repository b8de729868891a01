/*
 * Display service that is given a MessageDisplay consumer and asynchronously pushes content for a
 * device identifier.
 */
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Communication.Data;
using NorleRo.Logging;
using LanmeDex.Data;
using IxdaVel.Types;

namespace DevUI.Interfaces
{
    public interface IDisplayService
    {
        void SetConsumer(MessageDisplay display);
        Task PushContent(NorleRo.Types.IDeviceIdentifier device);
    }
}
