/*
 * Carries the driver stack's description as a static string on a class implementing Document and
 * Marker; it has no behaviour.
 */
using static NorleRo.MetaProgramming.Documentations.DocumentationNote;

namespace IxdaVel.Driver;


public class DriverStackDocumentation : Document, Marker
{
    #region Description
    /// <summary>
    /// Raw string literal: the closing quotes sit at column zero, so every line keeps its full
    /// leading indentation, and the bracketed and hash-prefixed terms stay literal text.
    /// </summary>
    public static string Description { get; } = """
    # Communciation Drivers
        term for libraries and implementations using one channel of usb communciation 
        
        # Interfaces : driver channels (ex. usb, ftdi) are seperated into use cases
            #type [ICommDriver] Lists all connected devices and can open a device from this list
            #type [ICommHandle] read/write/close handle for a given given connected device
            #type [ICommDispatcher] a higher abstraction level for opening devices, usually means finding the correct driver implementation


    # [CommHandleBase] 
        Code behind for reading and writing to a device

        #type [CommHandleBase] abstract class which covers observability requirenment 
            #see [LoggerConfig]

        #include [ActivityHandle] Bluetooth and UHF devices needs to connect but also timout after a certain idel period
   
    #uses [ProductIdentification] 

""";
    #endregion
}
