/*
 * Change notification: ICanChange exposes a Changed signal, and IChangable adds NotifyChanged as a
 * public method any holder can call.
 */
using System.Runtime.CompilerServices;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace NorleRo.Reactive;

public interface ICanChange
{
    public ISignal Changed { get; }
}

public interface IChangable : ICanChange
{
    public void NotifyChanged();
}
