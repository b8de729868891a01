/*
 * Contract for reading a parameter list from a device and writing one to it. Each call reports
 * failure through Failable.
 */
using System.Threading.Tasks;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;

namespace DallaDex.Communication;

public interface IDeviceParameterDry
{
    Task<Failable<ParameterList>> Read(DRANOVEXDevice device, ParameterList list);

    Task<Failable> Write(DRANOVEXDevice device, ParameterList list);
}
