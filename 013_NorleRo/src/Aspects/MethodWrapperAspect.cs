/*
 * Wraps method calls through AspectInjector. Putting AspectAttribute, or a subclass of it, on a
 * class or method injects MethodWrapperAspect, whose around-advice replaces each targeted method
 * body with Handle and passes the original call on to BaseHandle as a delegate.
 * MethodWrapperAttribute supplies WrapSync and WrapAsync hooks that just call the target.
 * AspectAttribute seals both hooks, so subclasses override only the OnBefore, OnAfter, OnResult
 * and OnException callbacks, which receive an AspectEventArgs describing the call.
 */
using System.Diagnostics;
using AspectInjector.Broker;

namespace NorleRo.Aspects;
public class AspectEventArgs : EventArgs
{
    /// <summary>
    /// The setters are internal, so only this assembly fills these values and handlers can only
    /// read them.
    /// </summary>
    public object Instance { get; internal set; }
    public Type Type { get; internal set; }
    public System.Reflection.MethodBase Method { get; internal set; }
    public string Name { get; internal set; }
    public IReadOnlyList<object> Args { get; internal set; }
    public Type ReturnType { get; internal set; }
    public Attribute[] Triggers { get; internal set; }
}

public abstract class MethodWrapperAttribute : Attribute
{
    protected internal virtual T WrapSync<T>(Func<object[], T> target, object[] args, AspectEventArgs eventArgs)
    {
        return target(args);
    }

    protected internal virtual Task<T> WrapAsync<T>(Func<object[], Task<T>> target, object[] args, AspectEventArgs eventArgs)
    {
        return target(args);
    }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true)]
[Injection(typeof(MethodWrapperAspect), Inherited = true)]
public class AspectAttribute(string scope = "") : MethodWrapperAttribute
{
    [DebuggerHidden]
    [StackTraceHidden]
    protected internal sealed override T WrapSync<T>(Func<object[], T> target, object[] args, AspectEventArgs eventArgs)
    {
        // OnBefore runs outside the try, so an exception it throws propagates without reaching
        // OnException.
        OnBefore(eventArgs);
        try
        {
            var res = base.WrapSync(target, args, eventArgs);
            // OnAfter and OnResult sit inside the try, so if either of them throws, OnException
            // sees that exception too.
            OnAfter(eventArgs);
            OnResult(res);

            return res;
        }
        catch (Exception ex)
        {
            OnException(eventArgs, ex);

            // The bare throw keeps the original stack trace after OnException has observed the
            // exception, so the exception is not swallowed here.
            throw;
        }
    }

    [DebuggerHidden]
    [StackTraceHidden]
    protected internal sealed override async Task<T> WrapAsync<T>(Func<object[], Task<T>> target, object[] args, AspectEventArgs eventArgs)
    {
        OnBefore(eventArgs);
        try
        {
            // Awaiting inside the try sends two kinds of failure to the catch: an exception thrown
            // while starting the task and a task that faults. The after-hooks run only once the
            // task has completed.
            var res = await target(args);
            OnAfter(eventArgs);
            OnResult(res);

            return res;
        }
        catch (Exception ex)
        {
            OnException(eventArgs, ex);

            throw;
        }
    }

    protected virtual void OnResult(object result) { }

    protected virtual void OnBefore(AspectEventArgs eventArgs) { }

    protected virtual void OnAfter(AspectEventArgs eventArgs) { }

    protected virtual void OnException(AspectEventArgs eventArgs, Exception exception) { }

}

[AspectInjector.Broker.Aspect(Scope.Global)]
public class MethodWrapperAspect : BaseUniversalWrapperAspect
{
    [DebuggerHidden]
    [StackTraceHidden]
    [Advice(Kind.Around, Targets = Target.Method)]
    public object Handle(
        [Argument(Source.Instance)] object instance,
        [Argument(Source.Type)] Type type,
        [Argument(Source.Metadata)] System.Reflection.MethodBase method,
        [Argument(Source.Target)] Func<object[], object> target,
        [Argument(Source.Name)] string name,
        [Argument(Source.Arguments)] object[] args,
        [Argument(Source.ReturnType)] Type returnType,
        [Argument(Source.Triggers)] Attribute[] triggers)
    {
        return BaseHandle(instance, type, method, target, name, args, returnType, triggers);
    }
}
