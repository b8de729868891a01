namespace FrontEnd.Modules.Modules;

/// <summary>
/// The running app's structure (modules, services, components, states) as a stream for tools.
/// </summary>
public interface IAppStream
{
    /// <summary>
    /// Registered as a service by the module that observes the app (AppScaffoldModule).
    /// </summary>
    public interface Observer { }
}
