using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace NorleRo.Classes;

/// <summary>
/// CompositeObject that also acts as an IScope by forwarding every scope member to a private Scope.
/// Nothing here disposes the collection's items: only what is passed to AddDisposable goes to the
/// scope.
/// </summary>
public class DisposableCompositeObject<TType> : CompositeObject<TType>, IScope
{
	public ISignal Disposing => comp.Disposing;

	public bool IsDisposed => comp.IsDisposed;

	public void AddDisposable( IDisposable disposable ) => comp.AddDisposable( disposable );

	public virtual void Dispose( ) => comp.Dispose( );

	private IScope comp = new Scope( );
	public DisposableCompositeObject( ) : base( )
	{
	}

}
