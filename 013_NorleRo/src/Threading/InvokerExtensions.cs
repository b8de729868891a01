/*
 * Threaded wraps an Invoker so each action reaches the original invoker from a thread-pool task;
 * NewThread does that for one action.
 */
using System;
using System.Threading.Tasks;

namespace NorleRo.Threading
{
    public static class InvokerExtensions
    {
        public static Invoker Threaded(this Invoker self) => new Invoker(action => Task.Run(() => self(action)));
        public static void NewThread(this Invoker self, Action action) => self.Threaded()(action);
    }
}
