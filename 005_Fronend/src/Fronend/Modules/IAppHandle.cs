/*
 * Selects the interfaces AppModule registers itself under: interfaces for which Is<IAppHandle>()
 * holds, or interfaces nested in such a type.
 */
using NorleRo.Reflexion;

namespace Fronend.Modules;

public interface IAppHandle
{
    public static bool ImplementsAppHandle(Type type)
    {
        // Classes and other non-interface types never qualify.
        if (!type.IsInterface)
            return false;

        return type.Is<IAppHandle>() || (type.DeclaringType != null 
            && type.DeclaringType.Is<IAppHandle>());
    }
}
