namespace IxdaVel.Driver;

using System.Threading.Tasks;
using NorleRo.Classes;
using IxdaVel.Driver.Externals;
using NorleRo.Types;
using System;
using IxdaVel.Driver.CommHandles;
using NorleRo.Interfaces;

/// <summary>
/// A Dispatcher can produce a CommHandle (ICommHandle) instance, which is the exposed interface
/// to interaction with a given devices IO.
/// CommHandles write to and read from buffers, Dispatchers keep multiple communicating accesses in check.
/// All devicespawned CommHandles are the Input to DRANOVEX_Driver() as the public Driver class of IxdaVel.
/// </summary>
public interface ICommHandle : IDisposable
{
    CommIdentifier CommIdentifier { get; }
    HardwareIdentifier ConnectedDevice { get; }

    /// <summary>
    /// Send a command to the device.
    /// </summary>
    Task<Failable> Send(ByteArray cmd, string name);

    /// <summary>
    /// Receives a fixed amount of bytes.
    /// </summary>
    /// <param name="cnt">Amount of bytes to expect</param>
    /// <param name="name">Name of the received packet (debug only)</param>
    /// <param name="TimeoutMS">Timeout duration in ms. Any value below 100ms will be set to a very low value depending on the amount of data expected. If User wants to wait indefinitely, please set ForceWaitForResponse to true</param>
    Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0);

    bool IsOpen { get; }

    Task ReadFlush();

    static ICommHandle Empty { get; } = new NullHandle();
}

/// <summary>
/// Allows ICommHandles to be named and be disconnected without refering to the IConnect (commdispatcher object) itself.
/// </summary>
public class ConnectedCommHandle : CommHandleDecorator, IMayHaveName
{
    public ConnectedCommHandle(ICommHandle handle) : base(handle)
    {
        // The dispose action is captured at construction, so it can be replaced to disconnect
        // through some other path.
        Disconnect = handle.Dispose;
    }

    public override void Dispose() => Disconnect();

    internal Action Disconnect;
    public string Name { get; set; }
    internal ICommHandle Handle => handle;
}
