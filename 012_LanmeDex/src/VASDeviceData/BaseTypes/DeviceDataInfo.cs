using System;

using IxdaVel.Types;
using NorleRo.Interfaces;

namespace LanmeDex.VASDeviceData.BaseTypes;

/// <summary>
/// Offline Range of VAS Unit Pages
/// </summary>
public record DeviceDataInfo : IPageAlignment
{
    private readonly int totalPages = 0;
    private IPageAlignment info;
    public int TotalPages => totalPages;
    public VASDataType DataType => info.DataType;

    /// <summary>
    /// Size of VAS Data type in bytes
    /// </summary>
    public int DataSize => info.DataSize;

    /// <summary>
    /// Size of a cell in a vas sector
    /// </summary>
    public int SectorSize => info.SectorSize;

    /// <summary>
    /// info must be non-null, since DataType, DataSize and SectorSize all read from it.
    /// </summary>
    public DeviceDataInfo(int totalPages, IPageAlignment info)
    {
        this.totalPages = totalPages;
        this.info = info;
    }
}
