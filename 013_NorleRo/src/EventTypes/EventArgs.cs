/*
 * Generic event-argument classes carrying one, two or three typed values, each set once in the
 * constructor and then readable only through get-only properties.
 */
namespace NorleRo.EventTypes;

public class EventArgs<TObject>:System.EventArgs 
{
    public TObject Content { get; }

    public EventArgs(TObject arg)
    {
        Content = arg;
    }
}

public class EventArgs<T1, T2> : System.EventArgs
{
    public T1 FirstArgument { get; }
    public T2 SecondArgument { get; }
    public EventArgs(T1 arg1, T2 arg2)
    {
        FirstArgument = arg1;
        SecondArgument = arg2;
    }
}

public class EventArgs<T1, T2, T3> : System.EventArgs
{
    public T1 FirstArgument { get; }
    public T2 SecondArgument { get; }
    public T3 ThirdArgument { get; }

    public EventArgs(T1 arg1, T2 arg2, T3 arg3) {
        FirstArgument = arg1;
        SecondArgument = arg2;
        ThirdArgument = arg3;
    }
}
