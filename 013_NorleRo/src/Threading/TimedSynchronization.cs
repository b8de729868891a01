/*
 * Keeps an action runnable only within a time window. Timers.Run empties the optional after the
 * timeout, after which TryExecute returns false. Running the action does not clear it, so
 * TryExecute may run it several times within the window.
 */
using System;
using NorleRo.Generics;

namespace NorleRo.Threading
{
    internal class TimedSynchronization
    {
        private IOptional<Action> executable = Optional<Action>.Empty;
        public TimedSynchronization(TimeSpan timeout, Action actionWhenInTime)
        {
            executable = IOptional.Set(actionWhenInTime);
            Timers.Run(timeout, () => executable = Optional<Action>.Empty);
        }
        public bool TryExecute()
        {
            if (executable.HasValue)
            {
                executable.Value();
                return true;
            }
            return false;
        }
    }
}
