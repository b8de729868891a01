/*
 * Delegate that receives one LogItem and returns nothing.
 */
using NorleRo.Logging;

namespace DevUI.Forms.FormBaseConstructors
{
    public delegate void LogDelegate(LogItem log);
}
