namespace NorleRo.Interfaces;

/// <summary>
/// Marks a class whose private fields hold expressions, read by GetClassExpressions.
/// </summary>
public interface IHasExpressions
{
}
