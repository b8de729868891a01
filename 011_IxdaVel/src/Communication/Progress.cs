/*
 * Tokens that pair a running device call with the cancel source that can stop it. The generic form
 * carries a typed result, and DeviceAccessProgress adds a progress stream.
 */
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace IxdaVel.Communication;

public class DeviceAccessProgress : DeviceAccessToken {
	public IStream<Progress> Progress { get; }

	/// <summary>
	/// Takes the other token's cancel source and call, so both tokens cancel and await the same
	/// operation.
	/// </summary>
	public DeviceAccessProgress(DeviceAccessToken other, IStream<Progress> progress) : base(other.Cancelation, other.Call) {
		Progress = progress;
	}
}

public class DeviceAccessToken {
	/// <summary>
	/// Without a given source, the token creates its own new cancel source.
	/// </summary>
	public DeviceAccessToken(Task<Failable> call) : this(new CancelTokenSource(), call) { }
	public DeviceAccessToken(ICancelTokenSource cancelation, Task<Failable> call) {
		Cancelation = cancelation;
		Call = call;
	}

	public ICancelTokenSource Cancelation { get; }
	public Task<Failable> Call { get; }
}

public class DeviceAccessToken<TReturn> {
	public DeviceAccessToken(ICancelTokenSource cancelation, Task<Failable<TReturn>> call) {
		Cancelation = cancelation;
		Call = call;
	}

	public ICancelTokenSource Cancelation { get; }
	public Task<Failable<TReturn>> Call { get; }
}
