/*
 * Records one device access: its device identifier, cancel source, info text and final result. The
 * access marks itself completed once the wrapped task finishes, and until then Result reads as a
 * "Not Started" failure.
 */
using System.Threading.Tasks;

using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Interfaces;
using NorleRo.Generics;
using NorleRo.Logging;
using NorleRo.Types;


namespace DallaDex.Communication
{
    public class DeviceAccess : Completable, ICompletableResult, ILog
    {
        /// <summary>
        /// One shared exception, so Result counts as failed from construction until StartProcess's
        /// task finishes.
        /// </summary>
        static readonly System.Exception notStarted = new System.Exception("Not Started");

        public IDeviceIdentifier Context { get; private set; } = DeviceIdentifier.UNDEFINED;

        public Failable Result { get; private set; } = notStarted;

        public ICancelTokenSource Cancel { get; private set; } = ICancelTokenSource.Empty;

        public string Info { get; set; } = "";

        public bool LoggingEnabled { get; set; } = true;


        /// <summary>
        /// Device Access entry method
        /// </summary>
        public Task<TCommandResult> StartProcess<TCommandResult>(Task<TCommandResult> task, IDeviceIdentifier context, ICancelTokenSource cancel, string info = "") where TCommandResult : Failable
        {
            this.Context = context;
            this.Cancel = cancel;
            this.Info = info;

            MaybeLog();

            // When the task yields no value, Result becomes a "Task Crashed" failure; SetCompleted
            // runs after Result is assigned, so completion observers see the final result.
            return task.InspectResult((res) =>
            {
                this.Result = res.HasValue ? (Failable)res.Value : new System.Exception("Task Crashed");

                SetCompleted();
            });
        }
        private void MaybeLog()
        {
            if(!LoggingEnabled) return;
            // With empty Info, a generic message naming Context is logged instead.
            if (Info != "")
                Serilog.Log.Information(Info);
            else Serilog.Log.Information($"Unknown Process started for {Context}");
        }

        /// <summary>
        /// Relies on Failable converting to bool, so Success is false until a successful result
        /// arrives.
        /// </summary>
        public bool Success => Result;
    }
}
