/*
 * Backs up and restores a terminal device through HardwareDeviceAccess. Read.BackupTerminal
 * fetches telemetry, then the device list, then runs a collar-info protocol for each listed ID,
 * and keeps the IDs that answered. Write.RestoreTerminal writes the stored factory and user
 * parameter blocks. Progress messages and non-fatal errors go to an INotifications, which defaults
 * to a no-op.
 */
using DallaDex.Communication;
using DallaDex.Configuration;
using DallaDex.Processing;
using IxdaVel.API;
using static IxdaVel.Communication.Protocols.TerminalFirmwareProtocol;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.FileIO
{
    class UserTerminalBackup
    {
        /// <summary>
        /// Shared by every Read instance to build the telemetry request.
        /// </summary>
        static ParameterReadAccess parameter = new ParameterReadAccess();
        public class Read
        {
            public interface INotifications
            {
                /// <summary>
                /// Shared do-nothing instance that replaces a null notifier, so the steps can
                /// notify without null checks.
                /// </summary>
                public static INotifications Null { get; } = new _Null();

                void Notify(string msg);
                void Report(Exception ex);

                public class _Null : INotifications
                {
                    public void Notify(string msg)
                    {
                    }

                    public void Report(Exception ex)
                    {
                    }
                }
            }


            int[] parseDeviceList(ByteArray devices)
            {
                return [];
            }

            TerminalBackup createBackupFile(DRANOVEXDevice device, DeviceTelemetry telemetry)
            {
                return new TerminalBackup();
            }


            public async Task<Failable<TerminalBackup>> BackupTerminal(DRANOVEXDevice device, INotifications? notification = null)
            {
                notification ??= INotifications.Null;
                notification.Notify("Backup Device Configuration");
                // A failed telemetry read ends the backup at once, and its exception is returned
                // as the failed result.
                var telemetry = await HardwareDeviceAccess.Invoke(parameter.DeviceTelemetry(), device);
                if (telemetry.Failed)
                {
                    return telemetry.Exception;
                }

                var backup = createBackupFile(device, telemetry);


                notification.Notify("Backup Collar List");
                // The device list is requested only after telemetry has succeeded, and a failure
                // here also ends the backup with no partial result.
                var result = await HardwareDeviceAccess.Call(device, api => api.GetDeviceList(device));
                if (result.Failed)
                {
                    return result.Exception;
                }

                var list = parseDeviceList(result);

                var collars = new List<TerminalBackup.StoredCollar>();
                foreach (var item in list)
                {
                    // Each listed int is cast to uint, so a negative value wraps to a large ID
                    // instead of failing.
                    var collarID = (uint)item;
                    var protocol = new Collars().GetCollarInfo(collarID);
                    // Each collar is queried separately over the device. A failure is reported and
                    // that collar is left out, and the loop goes on with the rest.
                    var info = await HardwareDeviceAccess.Call(device, api => api.Tools.ExecuteProtocol(device, protocol));
                    if (info.Failed)
                    {
                        notification.Report(new Exception($"Error Storing {collarID} collar Info", info.Exception));
                    }
                    else
                    {
                        // Only the ID of a collar that answered is recorded, and the returned info
                        // itself is not kept.
                        collars.Add(new TerminalBackup.StoredCollar
                        {
                            CollarID = collarID,
                        });
                    }
                }
                // The backup stores plain CollarRef IDs, not the StoredCollar objects built above.
                backup.StoredCollars.AddRange(collars.Select(c => new TerminalBackup.CollarRef { CollarID = c.CollarID }));

                return backup;
            }

            public Task<TerminalBackup.StoredCollar> BackupUpStoredCollarData(DRANOVEXDevice device, TerminalBackup.StoredCollar collar)
            {
                // Returns the given collar unchanged as an already completed task, without calling
                // the device.
                return Task.FromResult(collar);
            }
        }

        public class Write
        {
            static ParameterWriteAccess writeParameter = new ParameterWriteAccess();

            async Task<Failable> StoreCollarID(DRANOVEXDevice device, uint collarID)
            {
                return new Exception("help");
            }

            async Task<Failable> VerifyCollarList(DRANOVEXDevice device, uint[] collars)
            {
                return new Exception("help");
            }

            /// <summary>
            /// When false, RestoreTerminal skips both parameter writes and goes straight to the
            /// collar-list step.
            /// </summary>
            public bool RestoreConfiguration { get; set; } = true;


            record storedData(VASDataType type, ByteArray data);
            public async Task<Failable> RestoreTerminal(DRANOVEXDevice device, TerminalBackup backup, Read.INotifications? notification = null)
            {
                notification ??= Read.INotifications.Null;

                if (RestoreConfiguration)
                {
                    notification.Notify("Restoring Configuration");

                    // An empty factory block is skipped. A failed factory write ends the restore
                    // before the user block is tried.
                    if (backup.Config.Factory.Length > 0)
                    {
                        var writeFac = await HardwareDeviceAccess.Call(device, api => api.WriteParameter(device, backup.Config.Factory));
                        if (writeFac.Failed)
                        {
                            return writeFac.Exception;
                        }
                    }

                    if (backup.Config.User.Length > 0)
                    {
                        var writeUser = await HardwareDeviceAccess.Call(device, api => api.WriteParameter(device, backup.Config.User));
                        if (writeUser.Failed)
                        {
                            // A failed user write is only reported, and the restore carries on to
                            // the collar list.
                            notification.Report(new Exception($"Failed restoring User Config", writeUser.Exception));
                        }
                    }
                }

                notification.Notify("Restoring Collar List");
                return null;
            }

            public async Task<Failable> RestoreCollarData(DRANOVEXDevice device, Configuration.DeviceBuilders.StoredCollarData collar, Read.INotifications? notification = null)
            {
                foreach (var item in collar.StoredData)
                {
                }
                return null;
            }
        }
    }
}
