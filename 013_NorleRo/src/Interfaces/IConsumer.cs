namespace NorleRo.Interfaces;

/// <summary>
/// Marks an object that consumes an interface handed to it.
/// </summary>
public interface IConsumer
{
}
