/*
 * Describes one port by its CommIdentifier, with ID and Name derived from the serial number; EMPTY
 * is a shared port meaning none.
 */
using NorleRo.Interfaces;
using NorleRo.Types;

namespace IxdaVel.Driver;

public sealed class CommPort : Entry
{
    public static CommPort EMPTY { get; } = new(new CommIdentifier() { SerialNumber = "None" })
    {
        ID = 0,
        Name = "Empty"
    };

    public bool IsOpen { get; internal set; } = false;
    public CommIdentifier CommIdentifier { get; }
    public string Comment { get; init; } = "";

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    internal CommPort(CommIdentifier comm)
    {
        ID = createID(comm);
        Name = comm.SerialNumber;
        CommIdentifier = comm;
    }

    /// <summary>
    /// string.GetHashCode is randomized per process on .NET Core, so IDs differ between runs.
    /// </summary>
    static int createID(CommIdentifier comm) => comm.SerialNumber.GetHashCode();
}
