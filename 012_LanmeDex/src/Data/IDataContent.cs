using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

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
        Fixes,
        version
    }
 
    public unit Unit                {get;}
    public IPageAlignment Alignment {get;}
    public VASDataType DataType     {get;}   

    // null pattern 
    public new static IDataContent Empty => new DataContent();  

    public static IDataContent Create(int Value, VASDataType Type, IPageAlignment alignment, unit unit = unit.Pages) =>
        new DataContent { Unit = unit, Alignment = alignment, Value = Value, DataType = Type };

    /// <summary>
    /// Takes the alignment from TType instead of from a model mapping.
    /// </summary>
    public static Failable<IDataContent> Create<TType>(int Value, VASDataType Type, unit unit = unit.Pages) where TType : DRANOVEXData
    {
        Validation<PageAlignment> mapAlignment = IPageAlignment.GetAlignment(typeof(TType));
        if (mapAlignment.Failed(out string error))
            return new ArgumentException($"Create data content " + nameof(Type) + $" error: {error}");

        return Failable.Ok(Create(Value, Type, mapAlignment.Value, unit));
    }
}
