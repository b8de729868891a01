using System;
using System.Collections.Concurrent;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Processing;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace NorleRo.Reactive;

/// <param name="push"> Must return a way to unsubscribe (or an empty invocation delegate)
/// Example: invoke__event += push</param>
public delegate IDisposable TransitiveSubscription<TValue>(Invoker<TValue> push);
/// <summary>
/// This is a delegate that SubscribeHandle uses to subscribe to an existing typed subscription handle.
/// Example: This is how Bus def'd .Subscribe(onNext) 
/// </summary>
public delegate IDisposable TransitiveSubscriptionHandle<TType>(Action<TType> onNext);
