/*
 * Runs a single device command as a started task: the send function from a private
 * DeviceCommandAccess goes to StartTask, labelled with the command name and the target device.
 */
using DallaDex.Processing;
using IxdaVel.Types;
using LanmeDex.DeviceCommands;
using LanmeDex.Parameters;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class DeviceCommandTask : DeviceAccessControl
    {
        private DeviceCommandAccess commandAccess= new ();
        public ICompletable SendDeviceCommand(IDeviceIdentifier identifeir,DeviceCommand Command)
        => StartTask(identifeir, commandAccess.SendDeviceCommand(Command), $"Send {Command.Name} to {identifeir.FriendlyName()}",nameof(SendDeviceCommand));

    }
}
