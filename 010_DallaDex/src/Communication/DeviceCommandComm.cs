/*
 * Sends device commands through the communication API and adds extension methods for running
 * groups of commands. A single command is sent with its subsystem and parameters, and its progress
 * stream is handed out at once. The sequence helpers route through _logic. A DeviceCommand that is
 * valid is sent. A DeviceCommandSequence is run command by command. Any other command yields an
 * ArgumentException as a failed result. Every multi-command path stops at the first failure and
 * wraps the error with the command or sequence name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxdaVel.Communication;
using LanmeDex;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DallaDex.Communication;

public class DeviceCommandComm : DeviceComm, IDeviceCommandComm
{
    public Task<Failable> SendDeviceCommand(DRANOVEXDevice device, DeviceCommand Command, out IStream<Progress> progress)
    {
        var info = $"{Command.Name} -> {device}";
        var access = api.SendDeviceCommand(device.HardwareID, Command.Subsystem, Command.Parameters);

        // Progress is handed out before the task is awaited, so callers can follow the command
        // while it runs.
        progress = access.Progress;

        return invoke(access, device, info);
    }
}

public static class DeviceCommandCommExtensions
{
    static _logic logic = new();

    public static Task<Failable> ExecuteSequence(this IDeviceCommandComm comm, DRANOVEXDevice device, DeviceCommandSequence commands) => logic.CommandSequence(comm, device, commands);

    public static Task<Failable> ExecuteSequence(this IDeviceCommandComm comm, DRANOVEXDevice device, IEnumerable<ITotallyADeviceCommand> commands) => logic.ExecuteMultipleCommands(comm, device, commands);

    public static IPromise<IEntry<Failable>> ExecuteSequenceStream(this IDeviceCommandComm comm, DRANOVEXDevice device, IEnumerable<IEntry<ITotallyADeviceCommand>> commands, bool breakOnFailure = true)
    {
        var subject = new Promise<IEntry<Failable>>();

        // Commands run on a background task, and the promise is returned at once. Each command's
        // result is emitted as its entry, paired with that result.
        Task.Run(async () =>
        {
            NorleRo.Threading.Timers.Wait(10);
            foreach (var entry in commands)
            {
                var result = await logic.ExplicitExecute(comm, device, entry.Value);
                subject.OnNext(entry.AddValue(result));

                // With breakOnFailure, the first failed command ends the run, and no entries are
                // emitted for the commands after it.
                if (breakOnFailure && !result.Success)
                {
                    break;
                }
            }

            // Completion is signalled after the loop, whether it finished or broke early.
            subject.OnCompleted();
        });

        return subject;
    }

    internal sealed class _logic
    {
        Exception _invalidCommandError(ITotallyADeviceCommand cmd) => new System.ArgumentException($"{cmd} is not a valid Command Structure");

        internal async Task<Failable> ExplicitExecute(IDeviceCommandComm comm, DRANOVEXDevice device, ITotallyADeviceCommand cmd)
        {
            // An invalid DeviceCommand falls through to the invalid-command error instead of being
            // sent.
            if (cmd is DeviceCommand Command && Command.IsValid) return await comm.SendDeviceCommand(device, Command);
            if (cmd is DeviceCommandSequence comp) return await CommandSequence(comm, device, comp);

            // The exception is returned as a failed result, not thrown.
            return _invalidCommandError(cmd);
        }

        public async Task<Failable> ExecuteMultipleCommands(IDeviceCommandComm comm, DRANOVEXDevice device, IEnumerable<ITotallyADeviceCommand> commands)
        {
            foreach (var cmd in commands)
            {
                if (cmd.IsTotallyValidDeviceCommand())
                {
                    var result = await ExplicitExecute(comm, device, cmd);
                    // For example, a failing command named "Reset" returns an AggregateException
                    // "Reset failed." holding the inner error.
                    if (result.IsFalse(out var exception)) return new AggregateException(cmd.Name + " failed.", exception);
                }
                else
                    return _invalidCommandError(cmd);
            }

            // An empty collection succeeds without sending anything.
            return true;
        }

        public async Task<Failable> CommandSequence(IDeviceCommandComm comm, DRANOVEXDevice device, DeviceCommandSequence Sequence)
        {
            // Commands of a sequence are sent directly, without the IsValid check used by
            // ExplicitExecute.
            foreach (var cmd in Sequence)
            {
                var result = await comm.SendDeviceCommand(device, cmd);
                if (result.IsFalse(out var exception)) return new AggregateException(Sequence.Name + " failed at " + cmd.Name, exception);
            }

            return true;
        }
    }
}
