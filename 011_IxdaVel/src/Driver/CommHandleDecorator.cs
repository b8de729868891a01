/*
 * Wraps an ICommHandle and forwards each call to it, so a subclass can override only the virtual
 * members it needs to change. ConnectedDevice is the exception: it is stored on the decorator and
 * can be set without touching the wrapped handle. The extension methods supply the unnamed Receive
 * and Send overloads by passing an empty name.
 */
using System.Threading.Tasks;
using IxdaVel.Driver;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Driver;

public static class CommhandleExtensions
{
    public static async Task<Failable<ByteArray>> Receive(this ICommHandle self, int cnt, uint TimeoutMS = 0)
    {
        return await self.Receive(cnt, "", TimeoutMS);
    }


    public static async Task<Failable> Send(this ICommHandle self, ByteArray cmd)
    {
        return await self.Send(cmd, "");
    }
}


public class CommHandleDecorator : ICommHandle
{
    protected ICommHandle handle;
    public ICommHandle underlying => handle;

    /// <summary>
    /// Copies the wrapped handle's ConnectedDevice once, at construction; later changes on either
    /// side are not mirrored.
    /// </summary>
    public CommHandleDecorator(ICommHandle handle) : this(handle, handle.ConnectedDevice) { }
    public CommHandleDecorator(ICommHandle handle, HardwareIdentifier connectedDevice) : base()
    {
        this.handle = handle;
        ConnectedDevice = connectedDevice;
    }

    public CommIdentifier CommIdentifier => handle.CommIdentifier;

    public HardwareIdentifier ConnectedDevice { get; set; }

    public virtual bool IsOpen => handle.IsOpen;

    public virtual void Dispose() => handle.Dispose();


    public virtual Task ReadFlush() => handle.ReadFlush();

    public virtual Task<Failable<ByteArray>> Receive(int cnt, uint TimeoutMS = 0) => handle.Receive(cnt, TimeoutMS);

    public virtual Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0) => handle.Receive(cnt, name, TimeoutMS);

    public virtual Task<Failable> Send(ByteArray cmd) => handle.Send(cmd);

    public virtual Task<Failable> Send(ByteArray cmd, string name) => handle.Send(cmd, name);
}
