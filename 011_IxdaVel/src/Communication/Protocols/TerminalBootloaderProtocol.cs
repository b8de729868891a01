/*
 * Builds bootloader protocols for reading parameters and writing firmware. Parameter reads
 * configuration values by sending the requested IDs and reading back a payload whose length comes
 * from the ACKed reply header; writing is rejected. SerialPortFirmware runs the whole update as
 * one hand-written async sequence: erase with retries, an ACKed write start carrying the image
 * CRC, then 4096-byte pages, each with a header and an echo ACK, and finally an ACK for the write
 * command. Firmware builds the same steps from protocol actions instead, exposing erase as its own
 * protocol and using an inner loop for the pages.
 */
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using IxdaVel.Driver;
using NorleRo.Interfaces;
using NorleRo.Types;
using NorleRo.Extensions;
using NorleRo.Linq;

namespace IxdaVel.Communication.Protocols;

public class TerminalBootloaderProtocol : TerminalProtocol
{
    /// <summary>
    /// Each instance, including instances of the nested subclasses, builds its commands from its
    /// own copy of this field.
    /// </summary>
    protected TerminalCommands.Bootloader commands = new TerminalCommands.Bootloader();


    public class Parameter : TerminalBootloaderProtocol, IHasParameterProtocols
    {
        public virtual ReadProtocol ReadParameter(byte[] RequestedParameters)
        {
            var command = commands.ReadParameter(RequestedParameters);

            // The length output comes from the header ACK and feeds the payload read, so these two
            // actions must stay in this order.
            return new IProtocolAction[] {
                    ProtocolBuilders.SetupCommand(command,0),
                    ProtocolBuilders.SendDataWithCRC(RequestedParameters).Named("Sending Parameter Arguments"),
                    ProtocolBuilders.ReceivePacketHeaderACK(command,ACKNLOWLEDGE_TIMEOUT,packetLenght,out var length),
                    ProtocolBuilders.ReceiveDataWithCRC(length,ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload")
                        .ForwardOutput(out var output),
            }.Run().Named("Read Config Terminal Bootloader").SetOutput(output);
        }

        public virtual Protocol WriteParameter(byte[] WriteParameter)
        {
            return ProtocolBuilders.ErrorProtocol(new NotSupportedException("Release Transmitter can not write Configuration when in booloader"));
        }

        /// <summary>
        /// Reads the payload length as a big-endian integer from the bytes Slice(1, 4) selects; the
        /// bytes 00 00 01 00 give 256.
        /// </summary>
        private static PacketLengthDelegate packetLenght = response => response.Slice(1, 4).ToInt(Endian.Big);
    }

    public class SerialPortFirmware : IHasFirmwareProtocols
    {
        /// <summary>
        /// Static, so every instance addresses the HandheldTerminal DID.
        /// </summary>
        private static TerminalCommands.Bootloader bootloaderCommands =
                    new TerminalCommands.Bootloader() { DID = DeviceDID.HandheldTerminal };

        /// <summary>
        /// The erase step is built into FirmwareUpdate, so it is not offered as a separate
        /// protocol.
        /// </summary>
        public Protocol EreaseFirmware(IDeviceIdentifier device)
        {
            return ProtocolBuilders.ErrorProtocol(new NotSupportedException("Please use Write firmware command"));
        }

        public Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress)
        {
            return ProtocolBuilders.Execute(FirmwareUpdate(data, progress), "WriteFirmware").AsProtocol("Write Firmware Serial Comm");
        }



        public ProtocolDelegate FirmwareUpdate(DeviceFirmware data, ProgressSink progress)
        {
            return async (ICommHandle handle) =>
            {
                progress.Notify("Erasing Firmware");

                int retried = 0;
                Failable erase;

                // The outcome of sending the command is not checked; only the ACK decides success.
                while (true)
                {
                    var eraseCmd = bootloaderCommands.EreaseFirmware();

                    await ProtocolBuilders.SetupCommand(eraseCmd, 0).Execute(handle);
                    await Task.Delay(3500);
                    erase = await ProtocolBuilders.GetACK(eraseCmd, 3000).Execute(handle);

                    if (!erase.Failed)
                        break;

                    // With the post-increment, the first and second failures retry and the third
                    // returns, so erase is tried at most three times.
                    if (retried++ >= 2)
                    {
                        return new Exception("Error erasing firmware", erase.Exception);
                    }

                    // Drops stale bytes from the failed attempt before the command is sent again.
                    await handle.ReadFlush();
                }

                // just to flush
                await Task.Delay(300);
                progress.Notify("Erasing Firmware completed");

                // The device must ACK this write start, which carries the CRC of the whole image,
                // before any page is sent.
                var init = bootloaderCommands.WriteFirmware(data.CRC);
                await ProtocolBuilders.SendData(init).Execute(handle);

                Failable initResult = await ProtocolBuilders.GetACK(init, 4000).Execute(handle);

                if (initResult.Failed)
                {
                    return initResult.Exception;
                }
                // just to flush
                await Task.Delay(300);

                // Splits the image into 4096-byte pages and keeps a shorter last one: 10000 bytes
                // give 4096, 4096 and 1808, so three packets.
                var packets = new ByteArray(data.Payload).Batch(4096, yieldRemainder: true).ToArray();


                progress.SetTotal(packets.Length, "FirmwareUpdate");
                progress.Notify("Sending firmware packets");

                for (int i = 0; i < packets.Length; i++)
                {
                    // The second argument is the last page index, so three packets give 2 and the
                    // pages are numbered 0 to 2.
                    var cmd = bootloaderCommands.FWPageHeader(i, packets.Length - 1);

                    Failable packetSetup = await ProtocolBuilders.SendCommandGetACK(cmd, 5000).Execute(handle);

                    if (packetSetup.Failed)
                    {
                        return new Exception("Error transfering data packet", packetSetup.Exception);
                    }

                    // The send result is ignored; the echo ACK read after the 200 ms pause decides
                    // whether the page got through.
                    await ProtocolBuilders.SendDataWithCRC(packets[i]).Execute(handle);

                    await Task.Delay(200);

                    var ack = await ProtocolBuilders.GetEchoACK(cmd, 1000).Execute(handle);

                    if (ack.Failed)
                    {
                        return new Exception("Error ack data packet transfer", ack.Exception);
                    }

                    progress.Increment();
                }

                // just to flush
                await Task.Delay(500);

                // A final ACK for the write start command ends the update, and its result becomes
                // the protocol result.
                return await ProtocolBuilders.GetACK(init, 400).Execute(handle);
            };
        }



    }

    public class Firmware : TerminalBootloaderProtocol, IHasFirmwareProtocols
    {

        private int PAGE_SIZE = 4096;
        private uint FIRMWARE_EREASE_TIMEOUT = 10000;
        private uint FIRMWARE_WRITE_TIMEOUT = 5000;


        /// <summary>
        /// The device argument is ignored, and the erase outcome is judged by the echo ACK within
        /// 10 s.
        /// </summary>
        public virtual Protocol EreaseFirmware(IDeviceIdentifier _)
        {
            var command = commands.EreaseFirmware();

            return new IProtocolAction[]{
                    ProtocolBuilders.SetupCommand(command,0),
                    ProtocolBuilders.Do(()=>Log.Information("Ereasing Firmware of Device")),
                    ProtocolBuilders.GetEchoACK(command,FIRMWARE_EREASE_TIMEOUT).Named("Wait for result"),
                }.Run().Named("Ereasing Firmware");
        }

        /// <summary>
        /// Sets the progress total to the page count before the protocol runs, then sends the write
        /// command, the pages, and waits up to 5 s for the closing ACK.
        /// </summary>
        public virtual Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress)
        {
            var command = commands.WriteFirmware(data.CRC);

            var packets = new ByteArray(data.Payload).Batch(PAGE_SIZE, yieldRemainder: true).ToArray();

            progress.SetTotal(packets.Length, "WriteFirmware");
            return new IProtocolAction[]{
                ProtocolBuilders.SetupCommand(command,0),
                ProtocolBuilders.Execute(updateLoop(packets,progress), "WriteFirmware").Named("Sending Firmware Data"),
                ProtocolBuilders.Do(()=>progress.Notify("Device is writing Firmware")),
                ProtocolBuilders.GetACK(command,FIRMWARE_WRITE_TIMEOUT).Named("Wait for result"),
            }.Run().Named("Write Firmware Terminal");
        }

        /// <summary>
        /// Flushes input only before page 0; each page is an ACKed header, CRC-checked data and a
        /// second ACK, and the first failing page ends the loop with its exception.
        /// </summary>
        private ProtocolDelegate updateLoop(ByteArray[] packets, ProgressSink progress)
        {
            return async (handle) =>
            {
                int pageno = 0;
                while (pageno < packets.Length)
                {
                    if(pageno == 0)
                    {
                        await handle.ReadFlush();
                    }
                    var cmd = commands.FWPageHeader(pageno, packets.Length - 1);

                    Failable setup = await new IProtocolAction[] {
                        ProtocolBuilders.SendCommandGetACK(cmd,ACKNLOWLEDGE_TIMEOUT),
                        ProtocolBuilders.SendDataWithCRC(packets[pageno]),
                        ProtocolBuilders.GetACK(cmd, ACKNLOWLEDGE_TIMEOUT)
                    }.Run().Execute(handle);

                    if (setup.Failed)
                    {
                        return setup.Exception;
                    }

                    progress.Increment();

                    pageno++;
                }

                return true;
            };
            
        }
    }

}
