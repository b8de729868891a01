/*
 * Holds a LogItem sink that can be set only during initialization.
 */
using System;
using NorleRo.Logging;

namespace DevUI.UserControls;

public interface IMayLog
{
    Action<LogItem> WriteLog { get; init; }
}
