/*
 * Base display contract whose only member clears the shown data.
 */
using DallaDex.Communication;
using DallaDex.Communication.Data;
using LanmeDex;
using LanmeDex.Data;

namespace DevUI.InvocationService
{
    public interface IDeviceDisplay
    {
        void ClearData();
    }
}
