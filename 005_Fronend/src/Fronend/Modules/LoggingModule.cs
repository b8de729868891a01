/*
 * Once the provider is built, sets the tracer from NorleRo's StartSerilog on DallaDex's logger and
 * turns on USB communication logging.
 */
using DallaDex;
using IxdaVel;
using NorleRo;
using NorleRo.Logging.Tracing;
using NorleRo.Logging;
using Microsoft.Extensions.DependencyInjection;
namespace Fronend.Modules;

public class LoggingModule : AppModule
{
    /// <summary>
    /// Overrides without calling base, so no [Inject] properties are filled for this module.
    /// </summary>
    public override void OnServiceInvoked(IServiceProvider services)
    {
        DallaDex.LoggerConfig.SetTracer(NorleRo.LoggerConfig.StartSerilog(), null);
        IxdaVel.LoggerConfig.LogUSBCommunication = true;
    }
}
