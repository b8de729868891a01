/*
 * A one-shot handoff that keeps a background task waiting until a communication handle, a failure
 * or a cancellation arrives. Activate or Cancel stores a result in Handle and sets the shared
 * event. WaitForHandle's task wakes on that event or on a cancel request, sets Signaled, and
 * returns the stored result or an error. WaitingDevice pairs a token with its hardware identifier
 * and cancel token, so a dispatcher can find waiters by port.
 */
using NorleRo.Generics;
using NorleRo.Types;
using IxdaVel.Driver;
using Serilog;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;


namespace IxdaVel.Communication;

// sort-of a CallbackCompletionSource<CommHandle>
internal sealed class CommHandleWaitToken {

	/* members & properties */

	private readonly ICancelToken cancel;
	/// <summary>
	/// Stays empty until Activate or Cancel stores a result, and a later call overwrites it.
	/// </summary>
	private IOptional<Failable<ICommHandle>> Handle { get; set; } = Optional<Failable<ICommHandle>>.Empty;

	/// <summary>
	/// Nothing resets this event, so once it is set any later Wait returns at once.
	/// </summary>
	private ManualResetEventSlim signal = new ManualResetEventSlim();

	/// <summary>
	/// ParallelDispatcher's timeout callback reads this flag to decide whether to cancel the
	/// waiter.
	/// </summary>
	public bool Signaled { get; private set; } = false;


	/* constructors */

	public CommHandleWaitToken(ICancelToken cancel, IDeviceIdentifier logID) {
		this.cancel = cancel;

		Log.Debug($"{logID} is waiting for Communication Handle");
	}


	/* public methods */
	public Task<Failable<ICommHandle>> WaitForHandle() {

		return Task.Run(() => {

			cancel.CancelationRequested
				.Subscribe(signal.Set);

			// Blocks a pool thread until Activate, Cancel or a cancel request sets the event.
			signal.Wait();
			Signaled = true;

			if(Handle.HasValue)
				return Handle.Value;
			else {
				// A cancel request woke the wait without storing a handle, so this reports
				// OperationCanceledException if the token reports canceled, and
				// InvalidOperationException otherwise.
				Exception? e = (cancel?.IsCanceled == true) ? new OperationCanceledException("Operation has been canceled") : new InvalidOperationException("No CommHandle present.");
				return new Failable<ICommHandle>(e);
			}
		});
	}

	public void Activate(ICommHandle handle) {
		Handle = new Failable<ICommHandle>(handle).Set();
		signal.Set();
	}

	public void Activate(Failable<ICommHandle> handle) {
		Handle = handle.Set();
		signal.Set();
	}

	public void Cancel() => Cancel(new OperationCanceledException("Operation has been canceled."));
	/// <summary>
	/// Because Handle now has a value, WaitForHandle returns this exception as its failed result.
	/// </summary>
	public void Cancel(Exception exception) {
		Handle = new Failable<ICommHandle>(exception).Set();
		signal.Set();
	}
}

internal sealed class WaitingDevice
{
	public HardwareIdentifier Identifier { get; }
	public CommHandleWaitToken Token { get; }
	public ICancelToken Cancelation { get; }

	public WaitingDevice(HardwareIdentifier identifier, CommHandleWaitToken token, ICancelToken cancel)
	{
		Identifier = identifier;
		Token = token;
		Cancelation = cancel;
	}
}
