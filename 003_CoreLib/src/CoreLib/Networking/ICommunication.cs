/*
 * Defines a disposable channel with an open flag, plus a JSON variant that sends and receives
 * typed messages as Failable results.
 */
using NorleRo;
using NorleRo.Classes;
using NorleRo.Threading;

namespace CoreLib.Networking
{
    public interface ICommunication : IDisposable
    {
        public bool IsOpen { get; }


        public interface JSON : ICommunication, IDisposable
        {


            public Task<Failable> Send<TMessage>(TMessage message);
            public Task<Failable<TMessage>> Receive<TMessage>(int timoeut = 0);
        }
    }
}
