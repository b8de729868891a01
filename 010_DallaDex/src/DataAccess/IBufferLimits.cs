using System.Threading.Channels;
using NorleRo.CleanUp;
using NorleRo.Threading;
using NorleRo.Tracing;

namespace DallaDex.DataAccess
{
    /// <summary>
    /// Die bebsondere Bedeutung von IO-Anforderungen ist folgende:
    ///<br/>
    /// - Std-Kanäle decken alle JSON-Interaktionen ab.
    ///<br/>
    /// - Pipe-Kanäle weisen mitunter eine variable Buffergröße auf, wenn mehrere Services die Pipes nutzen. Um Fehler zu vermeiden
    /// wird die Maximalkapazität verwendet.
    ///<br/>
    /// - Data-Kanäle sind nutzen die maximale Buffer-Größe die das Gerät bereitstellt
    /// </summary>
    public interface IBufferLimits
    {

        /// <summary>
        /// Buffer sizes are ushort, so each limit is at most 65535 bytes.
        /// </summary>
        ushort OutBufferSize { get; }
        ushort InBufferSize { get; }
    }



}
