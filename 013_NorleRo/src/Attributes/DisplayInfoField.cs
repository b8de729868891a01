namespace NorleRo.Attributes;

/// <summary>
/// The texts a Display attribute shows for a member.
/// </summary>
public struct DisplayInfoField
{
    public string Name { get; set; }
    public string Unit { get; set; }
    public string Description { get; set; }
}
