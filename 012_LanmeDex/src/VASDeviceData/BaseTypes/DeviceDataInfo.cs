using System;

using IxdaVel.Types;
using NorleRo.Interfaces;
using LanmeDex.Data;

namespace LanmeDex.VASDeviceData.BaseTypes;

/// <summary>
/// Offline Range of VAS Unit Pages
/// </summary>
public record DeviceDataInfo : IPageAlignment
{
    private readonly int totalPages = 0;
    private IPageAlignment info;
    public int TotalPages => totalPages;
    /// <summary>
    /// Set by whoever builds the info: IPageAlignment carries no data type.
    /// </summary>
    public VASDataType DataType { get; init; }

    /// <summary>
    /// Size of VAS Data type in bytes
    /// </summary>
    public int DataSize => info.DataSize;

    /// <summary>
    /// Size of a cell in a vas sector
    /// </summary>
    public int SectorSize => info.MinAmountPages;

    public int PageSize => info.PageSize;
    public int MinAmountPages => info.MinAmountPages;
    public int BlockSize => info.BlockSize;

    /// <summary>
    /// info must be non-null, since DataSize, SectorSize and the page sizes all read from it.
    /// </summary>
    public DeviceDataInfo(int totalPages, IPageAlignment info)
    {
        this.totalPages = totalPages;
        this.info = info;
    }
}
