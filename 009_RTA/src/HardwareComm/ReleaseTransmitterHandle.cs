/*
 * Runs release-transmitter operations through one parameter channel and one terminal channel. Most
 * operations start a background task and return at once with a completable result, which the task
 * completes with its success flag. Device-list replies replace the transmitter's stored list.
 */
using System.Reactive.Subjects;
using DallaDex.Communication;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Types;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using DallaDex.Configuration;
using NorleRo.FileSystem;
using DallaDex.Configuration.Devices;
using DallaDex.Configuration.DeviceBuilders;

namespace RTA.HardwareComm;

public class ReleaseTransmitterHandle
{
    private Subject<IDeviceAccessTask> _taskSubject = new();
    public IObservable<IDeviceAccessTask> WriteFirmwareTasks => _taskSubject;

	private IParameterComm ParameterComm = new ParameterComm();
    private ITerminalComm TerminalComm = new TerminalComm();

    /// <summary>
    /// This is empty by default and is called only after a device-list refresh succeeds.
    /// </summary>
    internal Action NotifyChanged = () => { };

    public ValidationResult ValidateFWPath(string path)
    {
        FilePath _ = path;
        return false;
    }

	public ICompletableResult WriteFirmware(ReleaseTransmitter releaseTransmitter, string path)
    {
        FilePath filePath = path;

        Firmware fw = new Firmware(new());

        bool valid = false;

        filePath.AsFirmware();

        CompletionResult result = new();

        if (valid)
        {
            Task.Run(async () => 
            {
                Failable written = await TerminalComm.WriteFirmware(releaseTransmitter, fw);

                if (written)
                    result.SetCompleted(true);
            });
        }
        else
            result.SetCompleted(false);

        return result;
    }

    /// <summary>
    /// The transmitter's list is updated only when the reply holds a list. The result reports
    /// whether it did. NotifyChanged is not called here.
    /// </summary>
    public ICompletableResult RemoveDropOffs(ReleaseTransmitter releaseTransmitter, IEnumerable<IDeviceIdentifier> ids)
    {
        CompletionResult result = new();

        Task.Run(async () =>
        {
            Failable<CollarList> collarList = await TerminalComm.RemoveDevices(releaseTransmitter, ids.ToArray());

            if (collarList.HasValue)
                releaseTransmitter.UpdateDeviceList(collarList.Value);

            result.SetCompleted(collarList.HasValue);
        });

        return result;
    }

    /// <summary>
    /// This works like RemoveDropOffs, but adds the given device numbers.
    /// </summary>
    public ICompletableResult AddDropOffs(ReleaseTransmitter releaseTransmitter, IEnumerable<uint> ids)
    {
        CompletionResult result = new();

        Task.Run(async () =>
        {
            Failable<CollarList> collarList = await TerminalComm.AddDevices(releaseTransmitter, ids.ToArray());

            if (collarList.HasValue)
                releaseTransmitter.UpdateDeviceList(collarList.Value);

            result.SetCompleted(collarList.HasValue);
        });

        return result;
    }

    public ICompletableResult SetDeviceTime(ReleaseTransmitter transmitter)
    {
        CompletionResult result = new();

        Task.Run(async () =>
        {
            // The time is set through the parameter channel, not the terminal channel.
            var setTimeResult = await transmitter.SetDeviceTimeUTC(ParameterComm);

            result.SetCompleted(setTimeResult.Success);
        });

        return result;
    }

    public async Task<Failable> RefreshDeviceList(ReleaseTransmitter transmitter)
    {
        return await _refreshDeviceList(transmitter, TerminalComm);
    }

    /// <summary>
    /// The device list is returned as a plain Failable. On success the transmitter's list is
    /// replaced and NotifyChanged is called.
    /// </summary>
    private async Task<Failable> _refreshDeviceList(ReleaseTransmitter transmitter, ITerminalComm comm)
    {
        Failable<CollarList> deviceList = await comm.GetDeviceList(transmitter);

        if (deviceList.Success)
        {
            transmitter.UpdateDeviceList(deviceList);
            NotifyChanged();
        }

        return deviceList;
    }

    /// <summary>
    /// Factory configuration runs first, then the refresh. The refresh runs even if configuration
    /// failed. The result is true only when both succeed.
    /// </summary>
    public ICompletableResult ConfigureTransmitter(ReleaseTransmitter transmitter)
    {
        CompletionResult result = new();

        Task.Run(async () => 
        {
            var config = await transmitter.ConfigureFactory(ParameterComm);
            var deviceList = await _refreshDeviceList(transmitter, TerminalComm);

            result.SetCompleted(deviceList.Success && config.Success);
        });

        return result;
    }
}
