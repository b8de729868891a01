/*
 * Contract for an executable step, plus one process-wide scope name.
 */
using System;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace IxdaVel.ProtocolFramework;

public interface IProtocolAction : IMayHaveName
{
    Task<Failable> Execute(ICommHandle handle);

    public static string Scope { get; private set; } = "";

    /// <summary>
    /// Disposing the result resets the scope to empty instead of restoring the previous name, so
    /// nested scopes do not stack.
    /// </summary>
    public static IDisposable ScopedName(string name)
    {
        Scope = name;
        return Disposables.Do(() => Scope = "");
    }

}
