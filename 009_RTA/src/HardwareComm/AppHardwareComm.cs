using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Configuration.Devices;
using NorleRo.Classes;

namespace RTA.HardwareComm
{
    /// <summary>
    /// Extrahierte Logik in Klasse für bessere Übersicht Testbarkeit und Wartbarkeit
    /// </summary>
    public record AppHardwareComm
    {
        /// <summary>
        /// Terminal for Communication across Transmitter use T-Line Protocol
        /// </summary>
        public ITerminalComm Terminal { get; init; } = new TerminalComm();

        /// <summary>
        /// Communication Module for Ampel, Voltage etc.
        /// </summary>
        public IParameterComm Parameter { get; } = new ParameterComm();

        /// <summary>
        /// Data Module for accessing data
        /// </summary>
        public IDataComm Data { get; } = new DataComm();

        /// <summary>
        /// Connect Module for connecting with data
        /// </summary>
        public IConnectComm Connect = new ConnectComm();

        /// <summary>
        /// Reconnect to same Device by using same Communication Port
        /// </summary>
        public Task<Failable> ReConnect(DRANOVEXDropOff dropOff) => Connect.Connect(dropOff);
    }
}
