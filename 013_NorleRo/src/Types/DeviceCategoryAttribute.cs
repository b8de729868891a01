namespace NorleRo.Types;

/// <summary>
/// The categories a device type belongs to, from the broadest to the deepest level.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DeviceCategoryAttribute : Attribute
{
    public DRANOVEXDevCat[] Categories { get; }

    public DeviceCategoryAttribute(params DRANOVEXDevCat[] categories) => Categories = categories;
}
