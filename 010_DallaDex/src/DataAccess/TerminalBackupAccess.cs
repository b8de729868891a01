/*
 * Backs up and restores the collar data held on a terminal device. Collar IDs come from the
 * terminal's device list, which extractCollarIDs splits into 5-byte records: a little-endian
 * 4-byte ID, then a type byte. Read.CollarList fetches and parses an info packet for each collar,
 * and Read.Collar takes one of those entries and reads every page type that has a nonzero count.
 * Write removes, adds and rewrites collars on a terminal. The static collarProtocols and backup
 * instances are shared by every Read and Write object.
 */
using System.Runtime.CompilerServices;
using DallaDex.Exceptions;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;
using DeviceType = LanmeDex.DRANOVEXDevice;
using DallaDex.Configuration.DeviceBuilders;
using static IxdaVel.Communication.Protocols.TerminalFirmwareProtocol;
using DallaDex.FileIO;
using IxdaVel.Types;
using DallaDex.Processing;
using DeviceBackup = DallaDex.FileIO.DeviceBackup;
using LanmeDex;

namespace DallaDex.DataAccess;

public class TerminalBackupAccess
{
   // Collars protocols
   private static Collars collarProtocols = new();
   /// <summary>
   /// Shared by all instances; Terminal passes its Configuration member to
   /// HardwareDeviceAccess.Invoke.
   /// </summary>
   private static DeviceBackupAccess.Read backup = new();

   /// <summary>
   /// Base of both Read and Write, so both can list the collars stored on a terminal.
   /// </summary>
   public class BackupSettings
   {
      public bool BackupSchedules { get; set; }
      public bool BackupConfig { get; set; }

      /// <summary>
      /// A failed device-list call is returned as its exception; otherwise each decoded type byte
      /// is widened to uint in a collar record.
      /// </summary>
      public async Task<Failable<collar[]>> ReadStoredCollars(DeviceType device)
      {
         var collarList = await HardwareDeviceAccess.Call(device, api => api.GetDeviceList(device));

         if (collarList.Failed)
         {
            return collarList.Exception;
         }

         return extractCollarIDs(collarList).Select(a => new collar(a.id, a.collarType)).ToArray();
      }
   }

   public class Read : BackupSettings
   {
      /// <summary>
      /// Built on the first parse in CollarList and then reused by every Read instance.
      /// </summary>
      static System.Lazy<ByteFieldCtor> collarInfoPacket = new(() =>
         ByteField.CreateConstructor<TerminalCollarInfoPacket>());

      /// <summary>
      /// A parsed collar starts with Success true and no Message, which marks it as usable by
      /// Collar.
      /// </summary>
      public record StoredCollar(uint CollarID, byte DeviceVersion, TerminalCollarInfoPacket InfoPacket) : IValidation, IHasResult
      {
#pragma warning disable CS8632
         public virtual string? Message { get; set; }
         public virtual bool Success { get; set; } = true;
#pragma warning restore CS8632
      }

      /// <summary>
      /// Marks a collar whose info packet could not be fetched: DeviceVersion is 0, InfoPacket is
      /// null and Success stays false. Collar reads InfoPacket, so pass it only entries whose
      /// Success is true.
      /// </summary>
      public record InvalidStoredCollar(uint CollarID, string Message) : StoredCollar(CollarID, 0, null)
      {
         public override string Message { get; set; } = Message;
         public override bool Success { get; set; }
      }

      /// <summary>
      /// The device's name comes from its ToString, and its type is narrowed to short for the
      /// backup header.
      /// </summary>
      public async Task<Failable<TerminalBackup>> Terminal(DeviceType device)
      {
         var result = await HardwareDeviceAccess.Invoke(backup.Configuration, device);

         if (result.Failed)
         {
            return result.Exception;
         }

         return new TerminalBackup
         {
            Device = new DeviceBackup.DeviceInfo
            {
               Name = $"{device}",
               DeviceClass = (short)device.DeviceType,
               DeviceID = device.DeviceID
            },
            Config = result
         };
      }

      /// <summary>
      /// A collar whose info fetch fails is reported and kept as an InvalidStoredCollar. A collar
      /// whose packet fails to parse is reported and left out of the result. The collar's type byte
      /// becomes the entry's DeviceVersion.
      /// </summary>
      public async Task<Failable<StoredCollar[]>> CollarList(DeviceType device, INotification? log = null)
      {
         // Substituting INotification.Null lets the Report calls below run without null checks.
         log ??= INotification.Null;

         var deviceListInfo = await HardwareDeviceAccess.Call(device, api => api.GetDeviceList(device));
         if (deviceListInfo.Failed)
         {
            return deviceListInfo.Exception;
         }

         var info = new List<StoredCollar>();
         foreach (var (id, collarType) in extractCollarIDs(deviceListInfo))
         {
            var infoResult = await HardwareDeviceAccess.Call(device,
                                                             api => api.Tools.ExecuteProtocol(device, collarProtocols.GetCollarInfo(id)));
            if (infoResult.Failed)
            {
               log.Report(new Exception($"Error fetching {id} info packet", infoResult.Exception));
               info.Add(new InvalidStoredCollar(id, infoResult.Exception.Message));
               continue;
            }

            var parseResult = collarInfoPacket.Value.DeserializeByteField<TerminalCollarInfoPacket>(infoResult, out _);
            if (!parseResult.Success)
            {
               log.Report(new SerializationException(parseResult.Message!));
               continue;
            }

            info.Add(new StoredCollar(id, collarType, parseResult));

            // Cancellation is checked only after a collar is added, because both failure branches
            // continue past this check. A cancel returns the exception and drops the entries
            // collected so far.
            if (log is ICancelRequest cancel && cancel.CancelationRequested)
            {
               var ex = new OperationCanceledException("Backup canceled by user");
               log.Report(ex);
               return ex;
            }
         }

         return info.ToArray();
      }

      /// <summary>
      /// The progress total counts only the page types with a nonzero amount, which matches the
      /// reads done by the loop. The returned InfoPacket is packetRef after any SetActualValue
      /// updates.
      /// </summary>
      public async Task<Failable<TerminalBackup.StoredCollar>> Collar(DeviceType device, StoredCollar prefetched, INotification? log = null)
      {
         StoredCollar col = prefetched;

         log ??= INotification.Null;

         var collarData = new List<DeviceBackup.StoredData>();
         var report = log.CreateProgressNotification($"{col.CollarID} backup",
                                                     () => col.InfoPacket.StoredPageInfo().Where(p => p.Item2 > 0).Count());

         var packetRef = col.InfoPacket;
         foreach (var (Type, amount) in packetRef.StoredPageInfo())
         {
            // Page types with no stored pages are skipped, so no protocol call is made for them.
            if (amount == 0)
               continue;

            report($"{col.CollarID} : {Type} data");
            var result = await HardwareDeviceAccess.Call(device,
                                                         api => api.Tools.ExecuteProtocol(device, collarProtocols.ReadCollarData(col.CollarID, Type, amount)));
            if (result.Failed)
               return new Exception($"Error fetching {Type} {col.CollarID}", result.Exception);

            // The reply is cut into 512-byte blocks, and blocks for which All00 is true are
            // dropped before rejoining. For example, if four blocks come back and one is dropped,
            // data holds 1536 bytes.
            var data = result.Value.Batch(512, false, false).Where(b => !b.All00()).FlattenArray();

            if (Type != VASDataType.NULL)
            {
               // With the example above, 1536 / 512 stores 3 as the actual page count for this
               // type.
               packetRef.SetActualValue(Type, data.Length / 512);
            }

            // A type that reads back empty adds no entry and skips the cancellation check.
            if (data.Length != 0)
            {
               if (log is ICancelRequest cancel && cancel.CancelationRequested)
               {
                  var ex = new OperationCanceledException("Backup canceled by user");
                  log.Report(ex);
                  return ex;
               }

               if (result.Success)
                  collarData.Add(new()
                  {
                     Type = (byte)Type,
                     Name = $"{Type}",
                     Data = data
                  });
            }
         }

         return new TerminalBackup.StoredCollar
         {
            CollarID = col.CollarID,
            Data = collarData.ToArray(),
            InfoPacket = packetRef
         };
      }
   }

   /// <summary>
   /// Holds a decoded device-list entry, with the type byte widened to uint.
   /// </summary>
   public record collar(uint id, uint collarType);

   public class Write : BackupSettings
   {
      public Task<Failable> AddCollar(DeviceType device, uint collarID, byte deviceVersion)
      {
         return HardwareDeviceAccess.Call(device, api => api.AddCollar(device, collarID, deviceVersion));
      }

      /// <summary>
      /// The collar list is read once, so a failure there returns before any collar is removed.
      /// Each collar is then removed by its decoded ID.
      /// </summary>
      public async Task<Failable> ClearAllCollarData(DeviceType device)
      {
         var collarList = await HardwareDeviceAccess.Call(device, api => api.GetDeviceList(device));

         if (collarList.Failed)
         {
            return collarList.Exception;
         }

         foreach (var (collarID, collarType) in extractCollarIDs(collarList))
         {
            var collar = new DeviceIdentifier(collarID, default, CommType.Terminal);

            // A failed removal ends the clearing as failed; the collars after it are not removed.
            var removed = await HardwareDeviceAccess.Call(device, api => api.RemoveCollar(device, collarID));
            if (removed.Failed)
               return removed.Exception;
         }

         // A return of true means every listed collar was removed.
         return true;
      }

      /// <summary>
      /// Writes each saved data type back to the terminal in the order it was stored, logging an
      /// entry before the first write and after each successful one.
      /// </summary>
      public async Task<Failable> RestoreStoredCollar(DeviceType terminal, TerminalBackup.StoredCollar collar, INotification? log = null)
      {
         var collarID = collar.CollarID;

         var collarInfo = new DeviceIdentifier(collarID, default, CommType.Terminal);
         var report = log.CreateProgressNotification($"restore {collar}", () => collar.Data.Length);

         // The INIT entry is logged before any data is written for this collar.
         await terminal.LogCollarlist($"INIT {collarID}");

         foreach (var data in collar.Data)
         {
            // This reverses the (byte)Type cast made when Collar stored the data.
            var type = (VASDataType)data.Type;

            report($"{collarID} : {type} data");
            // A failed write ends the restore as failed; the types after it are not written.
            var result = await HardwareDeviceAccess.Call(terminal,
                                                         api => api.Tools.ExecuteProtocol(terminal,
                                                                                          collarProtocols.WriteCollarData(
                                                                                             collarID, type, collar.DeviceVersion, data.Data)));
            if (result.Failed)
               return new Exception($"Error writing {type} {collarID}", result.Exception);

            // The entry is logged only after the write for this type succeeded.
            await terminal.LogCollarlist($"Added {collarID} {type}");
         }

         return true;
      }
   }

   /// <returns>List of (collar ID, type)</returns>
   private static IEnumerable<(uint id, byte collarType)> extractCollarIDs(ByteArray array)
   {
      // For example, the bytes 01 02 00 00 07 give id 513 (0x0201, little-endian) and collarType
      // 7. The type is read from whatever follows the first four bytes and is then narrowed to a
      // byte.
      return
         from batch in array.Batch(5, true, false)
         let id = batch.Take(4).ToInt(Endian.Little)
         let collarType = batch.Skip(4).ToInt(Endian.Little)
         select ((uint)id, (byte)collarType);
   }
}
