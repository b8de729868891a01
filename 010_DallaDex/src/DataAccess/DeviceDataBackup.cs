/*
 * Builds device backups as DeviceAccessFunction wrappers that run against the access object they
 * are given. CreateBackupFile gathers optional factory and user configuration, schedules and
 * stored data into one CollarBackup and saves it with JsonFile.Save. BackupBinaryData streams each
 * data area into its own file from a FileProvider. Both read the device's data content listing
 * first, then skip event logs, stim logs and empty areas.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DallaDex.Communication;
using DallaDex.Communication.Data;
using DallaDex.FileIO;
using DallaDex.Processing;
using IxdaVel.Communication;
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.DataAccess;

public class DeviceDataBackup
{
    private DataContentAccess contentAccess = new();

    private ParameterReadAccess parameterReadAccess = new();

    private ScheduleAccess scheduleAccess = new();
    private DataDownloadTask dataDownloader = new();
    /// <summary>
    /// Used only by the private DownloadData below. It asks SplitRequest for requests of 64 pages
    /// where possible, given the device's communication type.
    /// </summary>
    private DataDownloadSplitter splitter = new() { PreferedAmountPages = 64 };

    /// <summary>
    /// The steps run in the order config, schedules, data. The first failure returns an exception
    /// before JsonFile.Save, so no file is written on any failure. With every flag false, the saved
    /// file holds only the Device header.
    /// </summary>
    public DeviceAccessFunction CreateBackupFile(FilePath destination, bool backupData = true,
        bool backupConfig = false, bool backupSchedules = false)
    {
        return new DeviceAccessFunction(async access =>
        {
            var backup = new CollarBackup
            {
                Device = new()
                {
                    DeviceID = access.Device.DeviceID,
                    Name = $"{access.Device}",
                    DeviceClass = (short)access.Device.DeviceType
                }
            };
            if (backupConfig)
            {
                // Factory and user configuration come from two separate reads of different
                // parameter lists. The user read is attempted only after the factory read
                // succeeded.
                var configReadFunc = access.Access
                (
                    api => api.ReadParameter(access.Device, ParameterList.Telemetry.Serialize()),
                    nameof(CreateBackupFile)
                );
                var configReadTask = await configReadFunc;
                if (configReadTask.Failed)
                    return new CollarBackupException("Couldn't fetch Factory Configuration ", configReadTask.Exception);

                backup.Config.Factory = configReadTask.Value;

                var configReadFunc2 = access.Access
                (
                    api => api.ReadParameter(access.Device,
                        ParameterList.UserTelemetry.Serialize()),
                    nameof(CreateBackupFile)
                );
                var configReadTask2 = await configReadFunc2;
                if (configReadTask2.Failed)
                    return new CollarBackupException("Couldn't fetch User Configuration ", configReadTask2.Exception);

                backup.Config.User = configReadTask2.Value;
            }

            if (backupSchedules)
            {
                var scheduleReadTask = await HardwareDeviceAccess.InvokeTraced(scheduleAccess.ReadAllSchedules(), access, nameof(CreateBackupFile), "scheduleAccess.ReadAllSchedules()");
                if (scheduleReadTask.Failed)
                    return new CollarBackupException("Error fetching Schedule Backups", scheduleReadTask.Exception);

                // A successful read that has no value leaves backup.Schedules at its initial value
                // instead of failing.
                if (scheduleReadTask.Success && scheduleReadTask.Value.HasValue)
                    backup.Schedules = scheduleReadTask.Value.Schedules;
            }

            if (backupData)
            {
                var data = new List<DeviceBackup.StoredData>();
                var dataContent = await HardwareDeviceAccess.InvokeTraced(contentAccess.GetDataContent(), access, nameof(CreateBackupFile), "contentAccess.GetDataContent()");
                if (dataContent.Failed)
                    return dataContent.Exception;


                foreach (var (dataType, content) in dataContent.Value)
                {
                    switch (dataType)
                    {
                        case VASDataType.EventLog:
                        case VASDataType.StimLog:
                            continue;
                    }
                    // Areas whose content value is zero or negative are skipped. If every area is
                    // skipped, Data becomes an empty array rather than null.
                    if (content.Value <= 0) continue;

                    ByteArrayVector vector = new();
                    // Each downloaded chunk is appended through vector.Add. Await yields the
                    // download's overall outcome, and a failure here aborts the whole backup.
                    Failable backupTask = await dataDownloader.DownloadData(access.Device, content, vector.Add).Await();
                    if (backupTask.Failed)

                        return new CollarBackupException($"{dataType} backup error", backupTask.Exception);

                    data.Add(new()
                    {
                        Type = (ushort)dataType,
                        Name = $"{dataType}",
                        Data = vector.Flatten()
                    });
                }

                backup.Data = data.ToArray();
            }
            JsonFile.Save(destination, backup);
            return true;
        });
    }

    /// <summary>
    /// Unlike CreateBackupFile, a failed download does not stop the loop. That area is simply left
    /// out of the returned array. fileProvider picks the target file for each data type and device.
    /// </summary>
    public DeviceAccessFunction<DataFile[]> BackupBinaryData(FileProvider fileProvider)
    {
        return new DeviceAccessFunction<DataFile[]>(async access =>
        {
            var dataContent = await HardwareDeviceAccess.InvokeTraced(contentAccess.GetDataContent(), access, nameof(BackupBinaryData), "contentAccess.GetDataContent()");
            if (dataContent.Failed)
                return dataContent.Exception;

            var files = new List<DataFile>();
            foreach (var (dataType, content) in dataContent.Value)
            {
                switch (dataType)
                {
                    case VASDataType.EventLog:
                    case VASDataType.StimLog:
                        continue;
                }
                if (content.Value <= 0) continue;

                var file = fileProvider.Invoke(content.DataType, access.Device);
                // The using declaration disposes the writer at the end of each loop iteration, so
                // each file is closed before the next area starts.
                using var writer = new FileByteWriter(file, true);
                var stream = dataDownloader.DownloadData(access.Device, content, writer.Append);
                // The subscription is attached before awaiting so that progress updates reach
                // access.Notify while the download runs.
                stream.Subscribe(progress =>
                    access.Notify($"Download {content.DataType} Data [{progress.Current}/{progress.End}]"));
                var success = await stream.Await();
                if (success)
                    files.Add(new(content.DataType, file));
            }

            return files.ToArray();
        });
    }

    /// <summary>
    /// Reads one content area request by request and joins the results. The first failed read
    /// returns its exception and discards everything read so far.
    /// </summary>
    DeviceAccessFunction<ByteArray> DownloadData(IDataContent content)
    {
        return new DeviceAccessFunction<ByteArray>
        (
            async access =>
            {
                var pages = splitter.SplitRequest(content, access.Device.CommType);
                var output = new ByteArrayVector();
                var total = pages.Count;
                var current = 0;
                foreach (var page in pages)
                {
                    // current is incremented after formatting, so three pages produce the messages
                    // 0/3, 1/3 and 2/3.
                    access.Notify($"Download {content.DataType} Data [{current++}/{total}]");
                    var readTask = await access.Access
                    (
                        api => api.ReadData(access.Device, content.DataType, page.PageNumber, page.AmountPages),
                        nameof(DownloadData)
                    );
                    if (readTask.Failed)
                        return readTask.Exception;
                    // Reads for which AllFF() is true are left out of the output.
                    if (!readTask.Value.AllFF())
                        output.Add(readTask);
                }

                return output.Flatten();
            }
        );
    }
}
