/*
 * Runs actions with every exception caught and dropped. When asked, it logs the message together
 * with the calling member's name, which the compiler supplies through CallerMemberName.
 */
using System.Runtime.CompilerServices;

namespace NorleRo.Classes;
public static class UnsafeAction
{
    /// <summary>
    /// The caller name is captured where DoTry is called, not where the returned delegate later
    /// runs.
    /// </summary>
    public static Action DoTry(Action action,bool log = false,[CallerMemberName] string caller = "")
    {
        return ()=> Try(action, log, caller);
    }
    public static void Try(Action action,bool log = false,[CallerMemberName] string caller = "")
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            if (log) Log.Error($"Error in {caller} : {e.Message}");
        }
    }
    public static void TryLogged(Action action, [CallerMemberName] string caller = "") => Try(action, true,caller);
}
