namespace DallaDex.DevOps.Classes;

/// <summary>
/// A failure the program can recover from, for instance by retrying the update.
/// </summary>
public interface IRecoverable
{
}
