using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Classes;
/// <summary>
/// object whose value or reference cannot be changed at runtime.
/// similar to const or final in Java
/// can be used to create Data drive apps using prototype pattern
/// </summary>
public interface IFlag : IHasName {
    /// <summary>
    /// The work to run is passed in as an Action, and nothing is returned.
    /// </summary>
    void Locked(Action action);
}
