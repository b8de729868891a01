/*
 * Turns a computation over a received byte array into a protocol step. AsProtocol wraps OnResponse
 * in an action that runs on a thread-pool task and ignores the communication handle.
 */
using System;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.Generics;

namespace IxdaVel.ProtocolFramework;

public abstract class ComputingProtocolAction
{
    public abstract Failable OnResponse(ByteArray array);

    public IProtocolAction AsProtocol(Getter<ByteArray> ResponseGetter)
    {
        // The response getter is called when the step executes, not here, so it reads whatever
        // value is current at that moment.
        return new _action(() => OnResponse(ResponseGetter())) ;
    }

    private class _action : ProtocolAction, IComputationProtocol
    {
        private Func<Failable> what;
        public _action(Func<Failable> what)
        {
            this.what = what;
        }
        public override Task<Failable> Execute(ICommHandle handle)
        {
            return Task.Run(()=>what());
        }
    }
}
