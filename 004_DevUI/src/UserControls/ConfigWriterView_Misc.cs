/*
 * Immutable records for a configuration write: the arguments of one write, whose text form appears
 * in the log lines, and the completion result published after each attempt.
 */
using System.Collections.Immutable;
using DallaDex.FileSystem;
using IxdaVel;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Types;

namespace DevUI.UserControls;

public record ConfigurationWriteArgs(uint DeviceID, IDeviceIdentifier Scope, ParameterList Configuration)
    : IHasDeviceID
{
    public bool SetDeviceTime { get; init; } = false;

    public override string ToString()
    {
        return $"Configuration of {Scope.FriendlyName()} with {Configuration.Name} and ID {DeviceID}";
    }
}

public record ConfigWriteCompletion(IDeviceIdentifier Context, bool Success) : IHasResult;
