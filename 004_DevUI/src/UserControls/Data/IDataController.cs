/*
 * Gives a DRANOVEXDevice and a mutable list of entries bound to that device's data.
 */
using System.Collections.Generic;
using NorleRo.Interfaces;
using LanmeDex;

namespace DevUI.UserControls.Data
{

    public interface IDataController
    {
        DRANOVEXDevice Device { get; }
        public List<IEntry<DRANOVEXDevice>> DeviceDataBinding { get; }

    }

}
