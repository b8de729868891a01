using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Channels;
using DallaDex.Processing;

namespace DallaDex.Communication
{
    /*
     definiert, wer in einer Interaktion mit dem Geräteinterface die Kontrolle hat. Die Kontrolle liegt
     nur bei einem Prozess, wenn das Hardwareinterface gleichzeitig von mehreren Prozessen gelesen oder beschrieben wird,
    is teine korrekte Datenübertragung nicht möglich.
    Die Kontrolle liegt plattformintern und kann von einer Aufgabe erfragt werden.
    Mehrere Controller können erstellt werden, sie müssen aber dennoch das extern übergebene Interface nutzen. 
     */
    public interface IDeviceAccessControl
    {
        /// <summary>
        /// Emits each device access task as it starts, so control of the interface can be followed
        /// by subscribers.
        /// </summary>
        IObservable<IDeviceAccessTask> StartedTasks { get; }

        /// <summary>
        /// Hands a comm object to this control so the accesses it makes are followed; returns the
        /// same comm.
        /// </summary>
        TComm AddComm<TComm>(TComm comm) where TComm : IDeviceAccessor => comm;

        /// <summary>
        /// A progress message from the work running under this control.
        /// </summary>
        void Notify(string msg) { }
    }
}
