/*
 * Extends a device stream with a read-write validation tracker property.
 */
using System.Threading.Channels;
using DallaDex.Processing;
using IxdaVel;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Tracing;

namespace DallaDex.Communication.Data
{
    public interface IDownloadStream : IDeviceStream
    {
        ValidationTracker Validations { get; set; }
    }
}
