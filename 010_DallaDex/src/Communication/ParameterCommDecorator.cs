/*
 * Passes Read and Write unchanged to the wrapped IParameterComm. Both are virtual, so a subclass
 * can override one operation and keep delegating the other.
 */
using System.Threading.Tasks;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.Communication;

public class ParameterCommDecorator : DeviceComm, IParameterComm, IDecorator<IParameterComm>
{
    public IParameterComm Underlying { get; }

    public ParameterCommDecorator(IParameterComm comm)
    {
        Underlying = comm;
    }

    public virtual Task<Failable<ParameterList>> Read(DRANOVEXDevice device, ParameterList list) => Underlying.Read(device, list);

    public virtual Task<Failable> Write(DRANOVEXDevice device, ParameterList list) => Underlying.Write(device, list);
}
