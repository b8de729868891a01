using IxdaVel.Types;
using NorleRo.Interfaces;

namespace LanmeDex.Data;

/// <summary>
/// A wrapper class for collecting pages in a specific slice
/// </summary>
[System.Diagnostics.DebuggerDisplay("{DataType} : {Value} {Unit}")]
public class DataContentDecorator(IDataContent serialized) : IDataContent
{
    /// <summary>
    /// This is protected and settable so subclasses can swap the wrapped content. Every forwarding
    /// property reads it on each call, so a swap takes effect at once.
    /// </summary>
    protected IDataContent serialized {get;set;} = serialized;
    public IDataContent.unit Unit       => serialized.Unit; 
    public IPageAlignment Alignment     => serialized.Alignment; 
    public VASDataType DataType         => serialized.DataType; 
    public int Value                    => serialized.Value; 
}

/// <summary>
/// Provides a mapped type for deserialization
/// </summary>
public sealed class MappedDataContent(IDataContent serialized, Type implementation) : DataContentDecorator(serialized)
{
    /// <summary>
    /// The type the wrapped content should be deserialized into, carried next to the content, which
    /// is left unchanged.
    /// </summary>
    public Type Implementation {get;} = implementation; 
    
}

/// <summary>
/// Declares the desired slicing of pages
/// </summary>
public sealed class DataContent : IDataContent
{
    /// <summary>
    /// These defaults are what IDataContent.Empty returns: zero, pages, an empty alignment and the
    /// NULL type.
    /// </summary>
    public int Value                  {get; set;} = 0;
    public IDataContent.unit Unit     {get; set;} = IDataContent.unit.Pages;
    public IPageAlignment Alignment   {get; set;} = IPageAlignment.Empty; 
    public VASDataType DataType       {get; set;} = VASDataType.NULL; 
}
