using DallaDex.Communication.Data;
using DallaDex.Processing;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Types;

namespace DallaDex.Communication.Data
{
    /// <summary>
    /// A device stream with additional Validation tracking.
    /// </summary>
    public class DownloadStream : DeviceStream, IDownloadStream
    {
        /// <summary>
        /// Validation of downloaded data.
        /// </summary>
        public ValidationTracker Validations { get; set; } = new();

        /// <summary>
        /// Creates a new instance of the device stream class.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="context"></param>
        public DownloadStream(ICancelation source, IDeviceIdentifier context)
            : base(source, context)
        {
        }
    }
}
