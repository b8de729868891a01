/*
 * Read-only ICommPort view over a driver CommPort; every property reads the wrapped port.
 */
using System.Reactive.Linq;
using IxdaVel.Driver;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using static DallaDex.Log;

namespace DallaDex.Processing
{
    public class CommPortEntry : ICommPort
    {
        public static ICommPort Create(CommPort port) => new CommPortEntry(port);

        internal CommPort _CommPort { get; }


        public bool IsOpen => _CommPort.IsOpen;
        public string Name => _CommPort.Name;
        public int ID => _CommPort.ID;
        /// <summary>
        /// Assigning Comment has no effect; the getter keeps returning the port's comment.
        /// </summary>
        public string Comment { get => _CommPort.Comment; set { } }


        public CommPortEntry(CommPort value)
        {
            _CommPort = value;
        }
    }
}
