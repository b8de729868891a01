/*
 * Wraps an existing scope and forwards every member to it, so subclasses can add behaviour while
 * registrations, the disposed flag, the Disposing signal and disposal all stay with the wrapped
 * scope.
 */
namespace NorleRo.CleanUp
{
    using System;
    using NorleRo.Reactive;

    public class ScopeDecorator : IScope
    {
        protected readonly IScope scope;

        public ScopeDecorator(IScope scope)
        {
            this.scope = scope;
        }

        public NorleRo.Reactive.ISignal Disposing => this.scope.Disposing;
        public bool IsDisposed => this.scope.IsDisposed;

        public void AddDisposable(IDisposable disposable)
        {
            this.scope.AddDisposable(disposable);
        }

        public void Dispose()
        {
            this.scope.Dispose();
        }
    }
}
