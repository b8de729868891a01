/*
 * Decides whether two hardware identifiers refer to the same device. A zero device ID or an
 * undefined type acts as a wildcard, and the comm port decides when the requested device is
 * unregistered. The check is asymmetric: a zero ID on the requested side is a wildcard, but a zero
 * ID on the candidate side is not. Argument order therefore matters.
 */
using NorleRo;
using NorleRo.MetaProgramming.Documentations;
using NorleRo.Reflexion;
using NorleRo.Types;

namespace IxdaVel.Communication;

public class DeviceAliasHardwareRecognizer
{
    /// <summary>
    /// Captures requested, so the returned predicate can test each candidate in a search.
    /// </summary>
    public Predicate<HardwareIdentifier> Finder(HardwareIdentifier requested)
        => candiate => CheckIfSameDevice(candiate, requested);

    public EqualityPredicate<HardwareIdentifier> Comparer
            => CheckIfSameDevice;

    public bool CheckIfSameDevice(HardwareIdentifier candiate, HardwareIdentifier requested)
    {
        if (candiate.ID == requested.ID)
        {
            return true;
        }

        // Example: a request with device ID 0 matches every candidate whose type is compatible.
        var criteriaMatchBoth = candiate.DeviceType.IsUndefined() || requested.DeviceType.IsUndefined() ||
                                   requested.DeviceType == candiate.DeviceType;
        var criteriaMatchEither = requested.DeviceID == candiate.DeviceID ||
                                     requested.DeviceID == 0u;
        if (criteriaMatchEither && criteriaMatchBoth)
        {
            return true;
        }

        // Reached when the types conflict or the IDs differ. Example: a request with ID 0 and a
        // candidate with ID 7 on the same port, but of a different type, gives false, since 7 is
        // not 0. A candidate with ID 0 on that port gives true.
        if (requested.IsUnregistered() || requested.DeviceID == 0u)
        {
            var sameComm = candiate.CommIdentifier.Equals(requested.CommIdentifier);

            // candidate neither -> match comm
            if (candiate.DeviceID == 0u)
            {
                return sameComm;
            }
            // match id and comm
            else return sameComm && candiate.DeviceID == requested.DeviceID;
        }

        return false;
    }
}

public class DeviceIdentificationDocumentation : DocumentationNote.Document, DocumentationNote.Marker
{
    /// <summary>
    /// A raw string of markup directives such as #type, #embed and #see, with bracketed type names.
    /// </summary>
    public static string Description { get; } =
"""
    # Synenex Products 
        Devices connected with usb report a Vendor and a Product to the operating system
        Synenex products are have destinct Vid&Pid combinations

        #embed [ProductTable]
     
    #type [PortIdentifier] common ground for most ports
        #type[CommIdentifier] adds an source flag to the port identifer
        #print [CommType] 
    
    #type [ProductIdentification]
        Logic that maps Vendor ID and Product ID to a specific Product enum 
        #see [DRANOVEXProduct]
        #used [CommIdentification]

    #type [BootloaderIdentification]
        Devices that start in bootloader are hard to detect as it is mostly a software state 
        that doesn't necessarily reflect on the hardware port
""";
}
