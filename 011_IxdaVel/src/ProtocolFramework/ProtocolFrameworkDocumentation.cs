/*
 * Describes the protocol framework's layers in one interpolated raw string. Protocol runs steps,
 * IProtocolAction steps use ICommHandle to reach the device, ProtocolBuilders composes those
 * steps, and delegates express complex loops.
 */
using d = NorleRo.MetaProgramming.Documentations.DocumentationNote;
using NorleRo.MetaProgramming.Documentations;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Driver;


namespace IxdaVel.ProtocolFramework;
public class ProtocolFrameworkDocumentation : d.Document, d.Marker
{
    /// <summary>
    /// The bracketed names come from nameof and typeof, so renaming a type updates this text and
    /// removing one breaks the build. The #uses, #include, #core and #see markers are plain text
    /// within the string.
    /// </summary>
    public static string Description {get;}=
$"""

    public [{nameof(Protocol)}]
        Top-Level Layer of the protocol framework. Performs n-amount of steps to communicate with the device 

    internal [{nameof(IProtocolAction)}] 
        a step within a protocol execution. ex. write/read to device
        
        #uses [{nameof(ICommHandle)}] Read write Access to a connected devices
        
        #include [{nameof(IProtocolAction)}] 
        #include [{nameof(ProtocolAction)}] 
        #include [{nameof(ProtocolActionComposite)}]  
       
        #core [{nameof(IProtocolAction.Execute)} executes items in order and breaks on first error (or cancel)

    internal [{nameof(ProtocolBuilders)}]
        builder pattern to construct more complex steps in an easy to read way. 
        classes that construct protocols use <code>using static {typeof(ProtocolBuilders).FullName};</code>

        #include [{nameof(ProtocolBuilders)}]
   

    public [{nameof(ProtocolDelegate)}, {nameof(ReadProtocolDelegate)}]
        code execution in a functional way. Used ocasionally to express more complex loops 
        in a more debugger friendly way. Difficult to trace or log.  

        #see [{nameof(ProtocolExecutionExtension)}] 


       
    user [{nameof(DeviceProtcolsDocumentation)}] 

""";
}
