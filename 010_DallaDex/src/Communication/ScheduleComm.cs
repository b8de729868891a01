/*
 * Reads and writes device schedules through the hardware API and collects every schedule type into
 * a backup. ReadAllSchedules reads the factory and user copies of each VASScheduleType value. It
 * keeps only copies that were read successfully and for which AllFF is false, and adds an entry
 * only when at least one copy is kept. The resulting Backup names the device and has a value only
 * when it holds at least one schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using DallaDex.FileIO;
using DallaDex.Processing;
using IxdaVel.API;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Generics;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class ScheduleResult
    {
        public VASScheduleType Type { get; set; }
        public bool IsUser { get; set; }
        public ByteArray Data { get; set; }
    }
    public class ScheduleAccess : DeviceAccessControl
    {
        /// <summary>
        /// IsUser selects the user copy of the schedule type when true and the factory copy when
        /// false.
        /// </summary>
        public DeviceAccessFunction<ByteArray> ReadSchedule(VASScheduleType type,bool IsUser)
            => new ((access) =>
            {
                return HardwareDeviceAccess.Access(access,api => api.ReadSchedule(access.Device, type, IsUser), nameof(ReadSchedule));
            });
        public DeviceAccessFunction WriteSchedule(VASScheduleType type, ByteArray schedule, bool IsUser)
            => new((access) =>
            {
                return HardwareDeviceAccess.Access(access,api => api.WriteSchedule(access.Device, schedule, type, IsUser), nameof(WriteSchedule));
            });

        public DeviceAccessFunction<Backup> ReadAllSchedules()
        => new (async access =>
        {
            List<DeviceBackup.Schedule> results = new();
            foreach (var scheudleType in Enums.GetValues<VASScheduleType>())
            {
                // A failed read does not stop the loop; it only leaves that copy out of the
                // backup.
                var factory = await ReadSchedule(scheudleType, false).Invoke(access);
                
                
                // The second read passes true as the user flag.
                var user = await ReadSchedule(scheudleType, true).Invoke(access);

                // A copy counts only if the read succeeded and AllFF is false for its bytes.
                bool hasFactory = factory.Success && !factory.Value.AllFF();
                bool hasUser = user.Success && !user.Value.AllFF();

                // Example: the factory read returns data and the user read fails, so the entry
                // gets Factory only and User stays unset. If both copies drop out, the type is
                // left out entirely.
                if (hasFactory && hasUser)
                {
                    results.Add(new()
                    {
                        Name = $"{scheudleType}",
                        Factory = factory.Value,
                        User = user.Value,
                    });
                }
                else if (hasFactory)
                {
                    results.Add(new()
                    {
                        Name = $"{scheudleType}",
                        Factory = factory.Value
                    });
                }
                else if (hasUser)
                {
                    results.Add(new()
                    {
                        Name = $"{scheudleType}",
                        User = user.Value
                    });
                }
            }

            // Schedules holds one entry per schedule type that had at least one kept copy, in enum
            // order.
            return new Backup()
            {
                Owner = access.Device,
                Schedules = results.ToArray()
            };
        });

        public class Backup : IOptional
        {
            public HardwareIdentifier Owner;
            /// <summary>
            /// Schedules starts as an empty array, so a backup with no entries reports no value
            /// instead of failing on null.
            /// </summary>
            public bool HasValue => Schedules.Length != 0;

            public DeviceBackup.Schedule[] Schedules = Array.Empty<DeviceBackup.Schedule>();
        }
    }
}
