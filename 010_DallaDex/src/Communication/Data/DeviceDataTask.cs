using DallaDex.Classes;
using DallaDex.Data;
using IxdaVel.API;
using IxdaVel.Communication;
using LanmeDex.Data;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication.Data;

public class DeviceDataTask : DeviceAccessControl
{
    DataAccess dataAccess = new();

    public bool EnableCaching { get; set; } = true;
    
    /// <summary>
    /// Starts a device read of the requested pages as a tracked task named after the page count and
    /// data type.
    /// </summary>
    public virtual ICompletable<DRANOVEXDeviceData> ReadData(IDeviceIdentifier id, DataRequestToken request)
    {
        
        var taskName = $"Reading {request.AmountPages} pages ({request.DataType})";
        return StartTask(id, dataAccess.ReadDeviceData(request), taskName,"ReadData");

    }

    /// <summary>
    /// The page read as a step of another device task: it runs as this reader's own tracked read
    /// and hands its result to the calling task.
    /// </summary>
    public DeviceAccessDelegate<DRANOVEXDeviceData> readPages(IDeviceIdentifier id, DataRequestToken request)
        => _ => ReadData(id, request).AwaitValue();
}
