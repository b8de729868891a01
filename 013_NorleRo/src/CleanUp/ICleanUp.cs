/*
 * Disposal contracts: ICleanUp also collects other disposables, IScope adds a Disposing signal and
 * an IsDisposed flag, and IScoped exposes one scope.
 */
namespace NorleRo.CleanUp;

public interface ICleanUp : IDisposable
{
    public void AddDisposable(IDisposable disposable);
}

public interface IScope : ICleanUp
{
    Reactive.ISignal Disposing { get; }
    bool IsDisposed { get; }
}

public interface IScoped
{
    IScope Scope { get; }
}
