using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Types;

namespace DallaDex.Processing
{
    /// <summary>
    /// Führt Funktionen aus
    /// </summary>
    public interface IDeviceAccessTask : ICompletableTask, ICancelation, IMayFail, IScope, IHasName
    {
        /// <summary>
        /// Die Verbindung zu dem das Ziel-Gerät führt, sowie das Gerät selbst, sind im <see cref="Context"/>.
        /// </summary>
        IDeviceIdentifier Context { get; }

    }

    /// <summary>
    /// A device access task whose workload ends with a value.
    /// </summary>
    public interface IDeviceAccessTask<TResult> : IDeviceAccessTask, ICompletableTask<TResult>
    {
    }
}
