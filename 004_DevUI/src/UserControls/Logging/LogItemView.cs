/*
 * Formats log items and appends them to a text field, optionally adding a bracketed timestamp and
 * marking errors. The field is cleared once it holds more entries than a threshold and the
 * CanClear predicate allows it.
 */
using DevUI.WinForms;
using System;
using NorleRo;
using NorleRo.Formating;
using NorleRo.Logging;

namespace DevUI.UserControls.Logging
{
    /// <summary>
    /// The goal here is to display this "DlogItem"s message property to the user with a textField gui element. 
    /// </summary>
    public class LogItemView
    {
        /// <summary>
        /// Counts entries appended since the last clear and is reset only when the field is
        /// cleared.
        /// </summary>
        private int entryCount;
        public bool ShowTimeStamp { get; set; } = true;
        public Predicate CanClear { get; set; } = new(() => true);
        public int ClearThreshold { get; set;  } = 500;

        public LogItemView(ITextField logPanel, out Action<LogItem> logHandle)
            : this(logPanel)
        {
            logHandle = Log;
        }

        private Action<LogItem> logHandle = (_) => { };
        public LogItemView(ITextField logPanel)
        {
            logHandle = (LogItem item) => writeToLog(logPanel, item);
        }

        private void writeToLog(ITextField LogField, LogItem log)
        {
            // With the default threshold of 500, the clear happens on the 502nd item: after 501
            // appends entryCount is 501, and 501 > 500 passes before the next write. If CanClear
            // returns false, counting continues and the check repeats on every later item.
            if (entryCount > ClearThreshold && CanClear.Invoke())
            {
                LogField.Clear();
                entryCount = 0;
            }

            string timeStamp = ShowTimeStamp ? "[" + log.TimeStamp.FriendlyTime(true) + "]" + "\t" : ""; 
            // Only error items get the prefix and a trailing newline; other messages are appended
            // as given, so any line break must come from the message itself.
            string message = (log is LogItem.Error) ? "Error:\t " + log.Message + "\n" : log.Message;
            LogField.Append(timeStamp + message);
            entryCount++;
        }

        
        public void Log(LogItem item)
        {
            logHandle(item);
        }
    }
}
