/*
 * Turns command definition objects into a tree. A property-tree parser walks a definition holder,
 * using DeviceCommandFactoryBase as the holder type, and expands the DeviceCommand values it finds
 * into leaves. The RunCam tree is parsed once, when the static class is first used. Each factory
 * derives its commands from its own subsystem byte.
 */
using LanmeDex.DeviceCommands;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Parsers;
using NorleRo.Reflexion;
using NorleRo.Structures;

namespace LanmeDex.DevCommands;

public static class DeviceCommandTrees
{
    /// <summary>
    /// Ignores its argument and returns the shared RunCam tree.
    /// </summary>
    public static DeviceCommandTree AsTree(this RunCamDeviceCommands fromApp) => RunCam;

    private static _logic logic { get; } = new();

    /// <summary>
    /// logic must stay declared above this property, because static initializers run in textual
    /// order and logic would otherwise still be null here.
    /// </summary>
    public static DeviceCommandTree RunCam { get; } = logic.Parse(DeviceCommandDefinitions.RunCam);

    private class _logic
    {
        public DeviceCommandTree Parse(object instance, IDGenerator? ids = null)
            => parse<DeviceCommandFactoryBase>(instance, ids == null ? new() : ids);

        private DeviceCommandTree parse<THolder>(object instance, IDGenerator ids)
        {
            PublicPropTreeParser parser = new PublicPropTreeParser() { IDGen = ids };
            var nullableTree = parser.Parse<THolder>(instance, true);
            return new (parser.ExpandLeaves<DeviceCommand>(parser.prepare<THolder>(nullableTree)));
        }
    }
}

public sealed class DeviceCommandTree : NorleRo.Classes.Tree<INullableEntry<DeviceCommand>>
{
    public DeviceCommandTree(IEnumerable<NorleRo.Classes.NodeStruct<INullableEntry<DeviceCommand>>> data) : base(data) { }
    public NorleRo.Classes.Tree AsTree() => new NorleRo.Classes.Tree(Data.Select(node => node.TransformContent(c => (IEntry)c)));

}

public abstract class DeviceCommandFactoryBase
{
    protected abstract byte subsystem { get; }

    /// <summary>
    /// Sets the high bit of the subsystem byte; for example, 0x05 becomes 0x85.
    /// </summary>
    protected static byte withTimeout(byte subsystem) => (byte)(0x80 | subsystem);

    protected DeviceCommand set(params byte[] parameter)
        => new DeviceCommand(subsystem, parameter);

    /// <summary>
    /// setFirst(0x04) yields the parameters {0x04, 0x00, 0x00}, which is the three-byte form
    /// IsValid requires.
    /// </summary>
    protected DeviceCommand setFirst(byte first) => set(first, 0x00, 0x00);
    protected DeviceCommand setSecond(byte second) => set(0x00, second, 0x00);
}
