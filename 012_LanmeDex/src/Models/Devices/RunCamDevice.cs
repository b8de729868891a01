using System.Collections.Generic;
using System.Security.Cryptography;
using IxdaVel.Interfaces;
using LanmeDex.Models;

namespace LanmeDex.Models.Devices
{
    public class RunCamDevice : VASDevice , IDataDevice
    {
        public List<VASDataToken> AvailableData { get; set; } = new List<VASDataToken>();

        public RunCamDevice(VASDevice device): base(device)
        {

        }
    }
}
