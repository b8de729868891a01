/*
 * Holds the UI state of one device activity: its kind, whether it is running, done or retrying,
 * its overall and sub-step counts, an error text and a cancel action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using FrontEnd.Razor.Base;
using NorleRo.Reactive;

namespace HandheldUpdateApp.UI
{
    public class DeviceActivity : ComponentBinding, IActivityWorker
    {
        public kind? Kind { get; set; } = kind.Idle;
        public bool Done = false;
        /// <summary>
        /// Starts as an empty delegate, so calling Cancel before one is assigned does nothing.
        /// </summary>
        public Action Cancel = () => { };
        public string Error { get; set; }
        public string CurrentTaskInfo { get; set; } = "";


        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public enum kind
        {
            Backup = 0,
            Restore = 1,
            Update = 2,
            Idle = 3
        }

        public int Current { get; set; } = 0;
        public int Total { get; set; } = 0;
        public bool Running = false;
        public bool RetryOngoing = false;
        /// <summary>
        /// Null until assigned. A new progress starts with Total 1, unlike the outer Total, which
        /// starts at 0.
        /// </summary>
        public progress SubProgress;

        public class progress
        {
            public int Total { get; set; } = 1;
            public int Current { get; set; } = 0;
        }


    }
}
