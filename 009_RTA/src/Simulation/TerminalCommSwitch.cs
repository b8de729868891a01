/*
 * Routes each terminal operation to a communication object chosen per device. The constructor
 * takes a selector. Each of the three ITerminalCommSlim methods asks the selector for the object
 * that matches the given terminal and forwards the call with its arguments unchanged.
 */
using System;
using System.Threading.Tasks;
using DallaDex.Communication;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace RTA.Simulation
{
    public class TerminalCommSwitch : ITerminalCommSlim
    {
        /// <summary>
        /// Called again on every forwarded call and never cached, so the chosen object can differ
        /// from one call to the next.
        /// </summary>
        private readonly Func<DRANOVEXDevice, ITerminalCommSlim> getComm;

        public TerminalCommSwitch(Func<DRANOVEXDevice, ITerminalCommSlim> getComm)
        {
            this.getComm = getComm;
        }

        public Task<Failable> AddDevice(TerminalDevice terminal, IDeviceIdentifier collar) => getComm(terminal).AddDevice(terminal, collar);
        public Task<Failable<DallaDex.Configuration.DeviceBuilders.CollarList>> GetDeviceList(TerminalDevice terminal) => getComm(terminal).GetDeviceList(terminal);
        public Task<Failable> RemoveDevice(TerminalDevice terminal, IDeviceIdentifier collar) => getComm(terminal).RemoveDevice(terminal, collar);
    }
}
