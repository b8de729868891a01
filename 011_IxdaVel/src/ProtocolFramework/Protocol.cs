/*
 * Top-level composite of protocol steps that adds failure handling and owns a disposal scope.
 * Execute runs the steps through the base composite and passes cancellation through untouched. On
 * a BLE connection it tries one reconnect and one re-run when the failure is a disconnect, unless
 * the protocol's name contains Connect. Any other failure is wrapped in a ProtocolException tied
 * to this protocol. ProtocolSteps and Trace flatten the named steps of the whole tree depth-first.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;

using IxdaVel.Driver;
using IxdaVel.Driver.CommHandles;

using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Formatters;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;


namespace IxdaVel.ProtocolFramework;

public class Protocol : ProtocolActionComposite, IScope
{
    public static Protocol Empty { get; } = new Protocol();
    /// <summary>
    /// Lets code that returns a Protocol return an exception directly; the result is a one-step
    /// protocol that fails with that error.
    /// </summary>
    public static implicit operator Protocol(Exception error) 
        => ProtocolBuilders.Return(() => error).AsProtocol("Protocol Exception");

    /// <summary>
    /// Rebuilt by walking the tree on every access.
    /// </summary>
    public List<string> ProtocolSteps => getAllSteps();

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        var result = await base.Execute(handle);
        if (result.Failed)
        {
            if (result.Exception is OperationCanceledException)
            {
                return result;
            }
            if (handle.ConnectedDevice.CommType == CommType.BLE)
            {
                if (Name.Contains("Connect", StringComparison.OrdinalIgnoreCase))
                {
                    return result;
                }
                // For an aggregate exception that holds a value, its inner exception is tested.
                // The reconnect is called with no cancellation request.
                if (BluetoothExceptions.IsDisconnectedError(result.Exception is IAggregateException ex && ex.HasValue ? ex.InnerException : result.Exception)
                    && (await ConnectedBLEHandle.Connect(handle, handle.ConnectedDevice, ICancelRequest.None)).Success)
                {
                    result = await base.Execute(handle);
                    if (result.Success)
                    {
                        return result;
                    }
                }
            }
            // Also reached when the re-run fails, and then the second failure is the one wrapped.
            return new ProtocolException(this, result.Exception);
        }
        return result;
    }

    private Scope scope = new();

    /// <summary>
    /// Pre-order walk: the node's non-empty name comes first, then the names of its children if it
    /// is enumerable.
    /// </summary>
    private List<string> getSteps(IProtocolAction action)
    {
        var list = new List<string>();
        if (action.Name is { } name && name != "")
        {
            list.Add(name);
        }
        if (action is IEnumerable<IProtocolAction> @enum)
        {
            foreach (var item in @enum)
            {
                list.AddRange(getSteps(item));
            }
        }
        return list;
    }

    private List<string> getAllSteps() => getSteps(this);

    public string Trace() => string.Join("\n", ProtocolSteps);

    public ISignal Disposing => scope.Disposing;
    public bool IsDisposed => scope.IsDisposed;
    public void AddDisposable(IDisposable disposable) => scope.AddDisposable(disposable);

    public void Dispose()
    {
        scope.Dispose();
    }
}
