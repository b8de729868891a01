using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Data;

/// <summary>
/// represents an area in the page buffer that needs to be either fixed or taken in sectors
/// with a measured property that needs to be aligned with the given data_paramater
/// </summary>
public interface IDataContent : IHasValue<int>
{
    /// <summary>
    /// In PageAmountParameter, Pages definitions give Pages, Sectors definitions give Blocks, and
    /// GPS gives Fixes.
    /// </summary>
    public enum unit {
        Pages,
        Blocks,
        Fixes
    }
 
    public unit Unit                {get;}
    public IPageAlignment Alignment {get;}
    public VASDataType DataType     {get;}   

    // null pattern 
    public new static IDataContent Empty => new DataContent();  
}
