/*
 * Extension methods on IComponent that run a Mission, a Mission<TReturn> or a Campaign by calling
 * its Invoke and return that result. missionName defaults to the source text of the argument
 * passed as the mission or stream.
 */
using System.Windows.Forms;
using DevUI.Interfaces;
using System.Runtime.CompilerServices;
using DallaDex.Processing;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DevUI.Logging;

public static class GuiTracer
{

    public static ICompletable Call(this IComponent self, Mission mission, IDeviceIdentifier context, [CallerArgumentExpression(nameof(mission))] string missionName = "")
    {
        return mission.Invoke();
    }

    public static ICompletable<TReturn> Call<TReturn>(this IComponent self, Mission<TReturn> mission, IDeviceIdentifier context, [CallerArgumentExpression(nameof(mission))] string missionName = "")
    {
        return mission.Invoke();
    }
    public static IDeviceStream Call(this IComponent self, Campaign stream, IDeviceIdentifier context, [CallerArgumentExpression(nameof(stream))] string missionName = "")
    {
        return stream.Invoke();
    }
}
