/*
 * Wraps property accessors and actions so that each read, write or invocation can be written to
 * the GUI log with the owner's name and a purpose label. Both classes keep LoggingEnabled false by
 * default, leaving the decision to GUILoggingManager.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace NorleRo.Logging
{
    public class LoggableProperty<TValue> : VirtualProperty<TValue>, ILog, IOwner, LogFlag.Property
    {
        public bool LoggingEnabled { get; set; } = false;
        readonly Invoker handle = action => action();
        IOwner owner = null;
        string purpose = "Property";
        public LoggableProperty(Getter<TValue> getter, Setter<TValue> setter, (IOwner, string) sender) : base()
        {
            owner = sender.Item1; purpose = sender.Item2;
            // An owner that implements IInvoke routes every get and set through its Handle;
            // otherwise the default invoker runs the action inline.
            if ( sender.Item1 is IInvoke invoker ) handle = invoker.Handle;
            get = () => logged( getter );
            set = value => logged( setter, value );
        }
        TValue logged( Getter<TValue> get )
        {
            var value = default(TValue);
            handle.Invoke(() =>
            {
                value = get.Invoke();
            });
            // A null after the handle call triggers one direct getter call outside the handle; an
            // exception there yields default instead of propagating.
            if( value == null )
            {
                try
                {
                    value = get.Invoke();
                } catch { value = default(TValue); }
            }
            if( this.LoggingRequested() )GUILoggingManager.Log(owner, () => $"{purpose} -> {value}" );
            return value;
        }
        void logged( Setter<TValue> setter, TValue value )
        {
            // The write is logged before the setter runs, as "purpose <- value".
            if( this.LoggingRequested() ) GUILoggingManager.Log(owner, () => $"{purpose} <- {value}");
            handle.Invoke(() => setter.Invoke( value ));

        }


    }
    public class LoggableAction : VirtualProperty<Action>, ILog, IOwner
    {
        public bool LoggingEnabled { get; set; } = false;
        readonly IOwner owner;
        string purpose = "Handler";
        Action backingField = () => { };

        public LoggableAction( IOwner sender, string purpose) : base()
        {
            owner = sender;
            this.purpose = purpose;
            get = () => backingField;
            // Only assigned actions are wrapped; the initial no-op returned before any set logs
            // nothing.
            set = action => backingField = logged( action );
        }
        Action logged( Action action ) => () => 
        {
            if( this.LoggingRequested() ) GUILoggingManager.Log(owner, () => "invoked " + purpose);
            action(); 
        };


    }
}
