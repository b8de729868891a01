/*
 * Reports a failed result's exception through the task's NotifyError and returns the same result,
 * typed as passed in, so it can wrap a return expression.
 */
#nullable enable
using System;
using System.Reactive.Linq;
using NorleRo.Classes;
using LanmeDex;
using DallaDex.Communication;
using static System.Reactive.Linq.Observable;
using LanmeDex.Data;
using static DallaDex.Log;
using NorleRo.Types;
using NorleRo.Reactive;

namespace DallaDex.Processing
{
    public static class DeviceAccessTaskExtensions
    {

        public static TFailable NotifyError<TFailable>(this DeviceAccessTask self, TFailable failable)
            where TFailable : Failable
        {
            // Successful results pass through without notification.
            if (failable.Failed)
            {
                self.NotifyError(failable.Exception);
            }
            return failable;
        }
    }
}
