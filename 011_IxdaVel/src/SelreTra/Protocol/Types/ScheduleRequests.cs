/*
 * Maps each schedule type to a 16-bit configuration command, with a factory variant and a user
 * variant. The static table is filled through collection-initializer Add calls, which create one
 * entry for each enabled variant. GetConfigType scans the table for the first entry that matches
 * both the type and the variant.
 */
using System;
using System.Linq;
using IxdaVel.Exceptions;
using IxdaVel.Types;
using NorleRo.Attributes;
using NorleRo.Classes;

namespace SelreTra.Protocol.Types
{
    [Wiki("http://wiki.example/index.php/TechWiki:Communication_Protocols#Configuration_Types")]
    public static class ScheduleRequests
    {

        public static Int16 GetConfigType(VASScheduleType type, Boolean isUser)
        {
            // The lookup is a linear scan. A missing pair, such as VirtualFencePolygon with isUser
            // false, throws DriverConfigException.
            scheduleConfigMap._schedule e = mapped.FirstOrDefault(s=>s.Type == type && s.IsUser == isUser);
            if (e == null) { throw new DriverConfigException($"No schedule identified for {type}"); }
            return e.ConfigCommand;
        }

        /// <summary>
        /// Two-argument rows add both variants, while the VirtualFencePolygon row adds only the
        /// user variant. VHF and Activity share id 2, so they produce equal commands.
        /// </summary>
        private static scheduleConfigMap mapped = new scheduleConfigMap{
            { VASScheduleType.GPS                 , 1 },
            { VASScheduleType.VHF                 , 2 },
            { VASScheduleType.Activity            , 2 },
            { VASScheduleType.Communication       , 4 },
            { VASScheduleType.Proximity           , 6 },
            { VASScheduleType.Camera              , 7 },
            { VASScheduleType.ExtSensors          , 8 },
            { VASScheduleType.VirtualFenceSchedule, 10 },
            { VASScheduleType.VirtualFencePolygon , 0x0B, false, true },
        };

        private class scheduleConfigMap : CompositeObject<scheduleConfigMap._schedule>
        {
            public void Add(VASScheduleType type, Byte id)
            {
                this.Add(type, id, HasFactory: true, HasUser: true);
            }

            public void Add(VASScheduleType type, Byte id, bool HasFactory, bool HasUser)
            {
                Int16 base_config = 0b_0000_0000_00000000;
                Int16 factory_config = (Int16)(base_config | id);
                // The user variant sets the top bit. For id 2, 32768 | 2 gives the bits 0x8002,
                // which read as Int16 is -32766, while the factory command stays 2.
                Int16 user_config = (Int16)((1 << 15) | factory_config);

                if (HasFactory) { Add(new _schedule { Type = type, IsUser = false, ConfigCommand = factory_config }); }
                if (HasUser) { Add(new _schedule { Type = type, IsUser = true, ConfigCommand = user_config }); }
            }

            public class _schedule
            {
                public required VASScheduleType Type;
                public required Boolean IsUser;
                public required Int16 ConfigCommand;
            }
        }
    }
}
