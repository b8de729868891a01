/*
 * Delegate that takes a device identifier and a set of data request tokens and returns a
 * completable result carrying DRANOVEXDeviceData.
 */
using System.Collections.Generic;
using LanmeDex;
using DallaDex.Data;
using NorleRo.Interfaces;
using LanmeDex.Data;
using NorleRo.Types;

namespace DevUI.DataDisplay
{
    public delegate ICompletableResult<DRANOVEXDeviceData> DataRequestMission(IDeviceIdentifier id, IEnumerable<DataRequestToken> tokens);
}
