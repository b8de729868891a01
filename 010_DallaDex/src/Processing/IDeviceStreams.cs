using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Tracing;
using NorleRo.Types;
using NorleRo.Threading;

namespace DallaDex.Processing
{

    /// <summary>
    /// Factory for a new device stream, so that a fresh stream can be created on each call.
    /// </summary>
    public delegate IDeviceStream Campaign();
    /// <summary>
    /// A stream that reports progress and can be cancelled and retried.
    /// </summary>
    public interface IDeviceStream : IStream<Progress>, IScope, IWorker
    {
        /// <summary>
        /// Die Geräte-Kennung, wird sie von einer DeviceFunc verwendet, wichtig für Suche und Verbindung des Geräts
        /// </summary>
        IDeviceIdentifier Context { get; }
    }
}
