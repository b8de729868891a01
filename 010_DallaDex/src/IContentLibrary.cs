using LanmeDex;

namespace DallaDex
{
    /// <summary>
    /// One entry point that joins content services and device connection with the driver,
    /// identification and registration parts.
    /// </summary>
    public interface IContentLibrary :  IContentServices, IDeviceConnect
    {
        /// <summary>
        /// Führt Treiberinterne Funktionen aus.
        /// </summary>
        IxdaVel.IDriverLibrary Driver { get; }

        /// <summary>
        /// Stellt Treiberfunktionen bereit die von außerhalb der Bibliothek aufgerufen werden können
        /// </summary>
        IxdaVel.IHardwareServices.In DriverInput { get; }

        /// <summary>
        /// Turns hardware identifiers into devices.
        /// </summary>
        IDeviceIdentification Identification { get; }
        /// <summary>
        /// Lists control devices and connected devices and reacts to hardware changes.
        /// </summary>
        IDeviceRegistration Registration { get; }
    }
}
