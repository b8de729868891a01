/*
 * BaseHandle packs the call into one AspectEventArgs that every wrapper receives, nests the
 * wrappers around the target as closures that each call the one inside them, and runs the
 * outermost with the original arguments. For a Task<T> return, reflection closes wrapAsync over T
 * so the chain stays typed and its Task<T> comes back as object; a plain Task or any other return
 * type takes the synchronous chain.
 */
using System.Reflection;

namespace NorleRo.Aspects;

/// <summary>
/// Runs an intercepted method through the MethodWrapperAttribute triggers on it, the first
/// trigger outermost. A method returning Task&lt;T&gt; goes through WrapAsync, any other through
/// WrapSync.
/// </summary>
public abstract class BaseUniversalWrapperAspect
{
    protected object BaseHandle(object instance, Type type, MethodBase method, Func<object[], object> target,
        string name, object[] args, Type returnType, Attribute[] triggers)
    {
        var eventArgs = new AspectEventArgs
        {
            Instance = instance,
            Type = type,
            Method = method,
            Name = name,
            Args = args,
            ReturnType = returnType,
            Triggers = triggers,
        };
        // Reversed because the loop wraps outward: for triggers [A, B], B wraps the target first
        // and A then wraps B, so A runs first.
        var wrappers = triggers.OfType<MethodWrapperAttribute>().Reverse().ToArray();

        if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
        {
            var asyncWrapper = typeof(BaseUniversalWrapperAspect)
                .GetMethod(nameof(wrapAsync), BindingFlags.NonPublic | BindingFlags.Static)!
                .MakeGenericMethod(returnType.GetGenericArguments()[0]);
            return asyncWrapper.Invoke(null, [target, args, eventArgs, wrappers])!;
        }

        Func<object[], object> wrapped = target;
        foreach (var wrapper in wrappers)
        {
            // Copies the current chain into a fresh local; a closure over wrapped itself would see
            // its later value and make each wrapper call itself.
            var inner = wrapped;
            wrapped = a => wrapper.WrapSync(inner, a, eventArgs);
        }
        return wrapped(args);
    }

    private static Task<T> wrapAsync<T>(Func<object[], object> target, object[] args, AspectEventArgs eventArgs, MethodWrapperAttribute[] wrappers)
    {
        Func<object[], Task<T>> wrapped = a => (Task<T>)target(a);
        foreach (var wrapper in wrappers)
        {
            var inner = wrapped;
            wrapped = a => wrapper.WrapAsync(inner, a, eventArgs);
        }
        return wrapped(args);
    }
}
