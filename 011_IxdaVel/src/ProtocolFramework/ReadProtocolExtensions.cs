/*
 * Builder helpers that turn delegates and single steps into Protocol or ReadProtocol instances and
 * attach output getters. SetOutput on a Protocol copies its steps into a new ReadProtocol.
 * SetOutput on a plain step wraps it in a delegate that returns the getter's value after a
 * successful run.
 */
using System.Linq;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.Interfaces;

namespace IxdaVel.ProtocolFramework;

public static class ReadProtocolExtensions
{
    /// <summary>
    /// Inside, the instance Execute takes precedence over this extension, so the call dispatches to
    /// the protocol's own virtual Execute.
    /// </summary>
    public static Task<Failable> Execute(this Protocol self, ICommHandle handle)
    {
        return self.Execute(handle);
    }

    public static ReadProtocol AsProtocol(this ReadProtocolDelegate self, string name = "")
    {
        Protocol protocol = new();
        // The out getter captured here becomes the output of the returned ReadProtocol.
        protocol.Add(self.Execute("AsProtocol")
                         .ForwardOutput(out var output));
        return protocol.SetOutput(output).Named(name);
    }

    public static Protocol AsProtocol(this ProtocolDelegate self, string name = "")
    {
        return self.Execute("AsProtocol").AsProtocol(name);
    }

    public static Protocol AsProtocol(this IProtocolAction self, string name = "")
    {
        return new Protocol { self }.Named(name);
    }

    public static ReadProtocol SetOutput(this Protocol self, Getter<ByteArray> ouput)
    {
        var readprotocol = new ReadProtocol(ouput);
        // Only the steps and the name carry over; IsCanceled and the disposal scope of the source
        // are not copied.
        readprotocol.AddRange(self.ToList());
        return readprotocol.Named(self.Name);
    }

    public static IProtocolReadAction SetOutput(this IProtocolAction self, Getter<ByteArray> ouput)
    {
        return new ReadProtocolDelegate(async handle =>
                                        {
                                            var result = await self.Execute(handle);
                                            return result ? ouput() : result.Exception;
                                        }).Execute("SetOutput")
                                          .Named(self as IHasName);
    }

    public static Protocol Then(this Protocol self, params IProtocolAction[] steps)
    {
        // Mutates and returns the same protocol, so calls can chain.
        self.AddRange(steps);
        return self;
    }
}
