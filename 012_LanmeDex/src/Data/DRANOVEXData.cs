using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Interfaces;
using System.Linq;

namespace LanmeDex.Data;

/// <summary>
/// Base for all device data
/// </summary>
public abstract class DRANOVEXData
{
    /// <summary>
    /// Initializes this instance from a {TPageType} 
    /// </summary>
    /// <param name="pageDataBaseType"></param>
    public virtual void SetPage(ByteField pageDataBaseType) {}
    
    /// <summary>
    /// Gets the inner field
    /// </summary>
    /// <returns></returns>
    public virtual ByteField GetPage() => new();

    /// <summary>
    /// these methods are used by the serializer to translated properties into field members 
    /// </summary>
    public virtual void SerializeProperties() {}

    /// <summary>
    /// these methods are called after a field was set to translate field members into properties 
    /// </summary>
    public virtual void DeserializeProperties() {}   
    
    /// <summary>
    /// Meant as null value that holds no data in place of actual datatype
    /// </summary>
    public class Null : DRANOVEXData {}

    /// <summary>
    /// Empty Data template
    /// </summary>
    public static DRANOVEXData Empty {get;} = new Null();
}

/// <summary>
/// Helper mixin for inheriting classes
/// </summary>
public abstract class DRANOVEXData<TPageDataType> : DRANOVEXData where TPageDataType : ByteField, new()
{
    /// <summary>
    /// Users may set their field directly
    /// </summary>
    public void SetField(TPageDataType field)
        => SetPage(field); 

    /// <summary>
    /// Sealed so that serializers always read the same field that SetPage filled and the properties
    /// were written into.
    /// </summary>
    public sealed override ByteField GetPage() => pageField; 

    /// <summary>
    /// Returns the same instance that GetPage returns, typed.
    /// </summary>
    public TPageDataType GetField() => pageField; 

    /// <summary>
    /// A field of any other type is ignored: pageField stays as it was and DeserializeProperties does not
    /// run.
    /// </summary>
    public override void SetPage(ByteField pagedata) {
        if(pagedata is TPageDataType t) {
            // The field is assigned before DeserializeProperties so that overrides read the new
            // values.
            pageField = t;
            DeserializeProperties(); 
        }
    }

    
    /// <summary>
    /// Inheritor uses this class and thus BytePage as it's base to de/serialize into
    /// </summary>
    protected TPageDataType pageField = new(); 

    /// <summary>
    /// The typed page the properties read, the same instance as <see cref="GetField"/>.
    /// </summary>
    protected TPageDataType Page => pageField;
}
