/*
 * A named traceable object that is also a cancellation source: Cancel sets CancelationRequested
 * and forwards to every ICanCancel registered through the composite. A registration made after
 * cancellation cancels the newcomer at once and returns a no-op dispose action.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace NorleRo.Tracing;


public interface IEventSource : ITraceable, ICancelation, ICanCancel, ICancelRequest
{

    public static IEventSource Create(string name = "")
    {
        return new EventSource().Named(name);
    }
}


public class EventSource : Traceable, IEventSource
{
    CancelationComposite cancelation = new();

    public EventSource(ITraceable? other = null) : base(other)
    {
    }


    public bool CancelationRequested { get; set; }

    public virtual void AddCancelation(ICanCancel other, out Action disposeCancelation)
    {
        disposeCancelation = () => {};
        if (CancelationRequested)
        {
            other.Cancel();
            return;
        }

        cancelation.AddCancelation(other, out disposeCancelation);
    }

    public void Cancel()
    {
        CancelationRequested = true;
        cancelation.Cancel();
    }
}
