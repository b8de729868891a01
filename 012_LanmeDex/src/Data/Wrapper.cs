namespace LanmeDex.Data;

/// <summary>
/// Wraps an underlying value
/// </summary>
public record Wrapper<TUnderlying>(TUnderlying _data);
