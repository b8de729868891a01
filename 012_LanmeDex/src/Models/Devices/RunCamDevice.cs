/*
 * Device wrapper built from an existing device, adding a list of available data tokens that starts
 * empty and can be replaced.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using LanmeDex.Models;

namespace LanmeDex.Models.Devices
{
    public class RunCamDevice : DRANOVEXDevice , IDataDevice
    {
        public List<DRANOVEXDataToken> AvailableData { get; set; } = new List<DRANOVEXDataToken>();

        public RunCamDevice(DRANOVEXDevice device): base(device)
        {

        }
    }
}
