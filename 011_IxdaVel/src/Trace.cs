/*
 * Keeps a static map from comm identifier to event source, so that protocol actions on a comm
 * handle can open tracing activities. SetTrace registers a source and returns a disposable that
 * unregisters it, and StartActivity looks the source up on each call.
 */
using System.Collections.Generic;
using System;
using NorleRo.CleanUp;
using IxdaVel.ProtocolFramework;
using IxdaVel.Driver;
using NorleRo.Types;
using NorleRo.Tracing;
using NorleRo.Logging.Tracing;
using NorleRo.Extensions;

namespace IxdaVel {

    internal static class Trace {

        private static Tracer Tracer => LoggerConfig.Tracer;
        private static Dictionary<CommIdentifier, IEventSource> traces = new Dictionary<CommIdentifier, IEventSource>();

        public static IDisposable StartActivity(this ICommHandle self, IProtocolAction protoclAction)
        {
            // Without a registered source, a no-op disposable is returned, so the caller can
            // dispose the result either way.
            if (!traces.TryGetValue(self.CommIdentifier, out var source))
            {
                return Disposables.DoNothing;
            }

            return Tracer.StartActivity(source, protoclAction.Name);
        }

        public static IDisposable SetTrace(this IEventSource self, ICommHandle comm)
        {
            traces.AddOrUpdate(comm.CommIdentifier, self);

            return Disposables.Do(() => traces.TryRemove(comm.CommIdentifier));
        }

    }
}
