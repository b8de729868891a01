/*
 * Checks two wire encodings used in device communication. Schedule config type codes carry the
 * schedule's code in the low bits and set the top bit of the short for user schedules. Terminal
 * collar commands serialize into fixed 12-byte frames with multi-byte fields in little-endian
 * order.
 */
using IxdaVel.Communication;
using IxdaVel.Communication.Protocols;
using IxdaVel.Exceptions;
using IxdaVel.Types;
using NorleRo.Classes;
using SelreTra.Protocol.Types;

namespace FrontEndApps.Tests.IxdaVel;

public class IxdaVelCommandTests
{
    [Fact]
    public void ScheduleConfigTypesSetTheTopBitForUserSchedules()
    {
        Assert.Equal(1, ScheduleRequests.GetConfigType(VASScheduleType.GPS, isUser: false));
        // 0x8001 is 0x8000 | 1 for a user GPS schedule; it exceeds short.MaxValue, so unchecked
        // makes it the negative short the method returns.
        Assert.Equal(unchecked((short)0x8001), ScheduleRequests.GetConfigType(VASScheduleType.GPS, isUser: true));
        // The USB command layout takes the same codes.
        Assert.Equal(unchecked((short)0x800B), VASScheduleType.VirtualFencePolygon.GetConfigType(isUser: true));
        // The fence polygon has a user schedule only.
        Assert.Throws<DriverConfigException>(() => ScheduleRequests.GetConfigType(VASScheduleType.VirtualFencePolygon, isUser: false));
    }

    [Fact]
    public void TerminalCollarCommandsPutTheCollarIdLittleEndianAfterTheHostCommand()
    {
        var add = new TerminalCommandsB.DeviceManagement { host_command = 0x82, collar_id = 0x01020304, collar_type = 1 };
        var transfer = new TerminalCommandsB.CollarTransfer { host_command = 0x8A, collar_id = 7, start_sector = 0x0100, data_type = 2, sector_count = 64 };

        // collar_id 0x01020304 follows the host command as 04 03 02 01 and collar_type lands in
        // the last byte; in the transfer, start_sector 0x0100 is written as 00 01.
        Assert.Equal(new byte[] { 0x82, 0x04, 0x03, 0x02, 0x01, 0, 0, 0, 0, 0, 0, 1 }, (byte[])add.Serialize());
        Assert.Equal(new byte[] { 0x8A, 7, 0, 0, 0, 0x00, 0x01, 0, 0, 2, 64, 0 }, (byte[])transfer.Serialize());
    }
}
