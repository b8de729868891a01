namespace NorleRo.Interfaces;

/// <summary>
/// Marks an object that wraps another one.
/// </summary>
public interface IDecorated
{
}
