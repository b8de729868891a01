using System.Runtime.CompilerServices;
using IxdaVel.Driver;
using IxdaVel.Communication.ErrorHandling;
using NorleRo;
using NorleRo.CRC;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace IxdaVel.ProtocolFramework;

/// <summary>
/// Factory helpers that build protocol steps; classes that define device conversations import them
/// with a static using so steps read as a flat list.
/// </summary>
public static class ProtocolBuilders
{
    /// <summary>
    /// A timeout of 0 is passed on unchanged; what 0 means is left to the receive action.
    /// </summary>
    public static IProtocolReadAction ReceiveData(int amount)
        => ReceiveData(() => amount, () => 0);

    public static IProtocolReadAction ReceiveData(int amount, uint timeout)
        => ReceiveData(() => amount, () => timeout);


    public static IProtocolReadAction ReceiveData(Getter<int> amount, uint timeout)
        => ReceiveData(amount, () => timeout);

    /// <summary>
    /// The amount getter is called once here, only to build the step name, so a getter that changes
    /// later still names the value it had at build time.
    /// </summary>
    public static IProtocolReadAction ReceiveData(Getter<int> amount, Getter<uint> timeout)
        => new ReceiveDataAction(amount, timeout).Named($"Receive {amount()} bytes of data");

    /// <summary>
    /// 
    /// - stores result in Output
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="timeout"></param>
    /// <param name="receivedHandle"></param>
    /// <returns></returns>
    public static IProtocolReadAction ReceiveData(int amount, uint timeout, Func<ByteArray, Failable<ByteArray>> receivedHandle)
    {
        // Placeholder until ForwardOutput below replaces it with a getter of the inner receive's
        // Output; before the step runs, Output reads as an empty ByteArray.
        Getter<ByteArray>? outValue = () => new ByteArray();
        return ReadProtocolExtensions.SetOutput(
            Execute(async handle =>
            {
                // ForwardOutput runs before the outer step's getter is read, so outValue already
                // points at the received bytes when the callback needs them.
                var result = await ForwardOutput(ReceiveData(amount, timeout), out outValue).Execute(handle);
                if (result.Success)
                {
                    // The handler's result becomes the step's result, so a failed Failable from it
                    // stops the protocol even though the bytes arrived; Output still holds the raw
                    // received bytes.
                    return receivedHandle(outValue());
                }
                else return result;
            }, "ReceiveData"),
        () => outValue()).Named($"Receive {amount} bytes of data");
    
    }

    public static IProtocolReadAction ReceiveDataWithCRC(int amount) => ReceiveDataWithCRC(amount, 0);
    
    public static IProtocolReadAction ReceiveDataWithCRC(int amount, uint timeout)
        => ReceiveDataWithCRC(() => amount, () => timeout);

    public static IProtocolReadAction ReceiveDataWithCRC(Getter<int> amount, uint timeout)
        => ReceiveDataWithCRC(amount, () => timeout);

    /// <summary>
    /// The given CRC getter is stored on the action, so the checksum algorithm can change between
    /// runs.
    /// </summary>
    public static IProtocolReadAction ReceiveDataWithCRC(Getter<int> amount, uint timeout, Getter<CRCAlgorithm> crc)
    {
        var action = new ReceiveCRCDataAction(amount)
        {
            CRCCheck = crc
        };
        action.SetDynamicTimeout(() => timeout);
        return action.Named("Receive Data with CRC check");
    }
    
    /// <summary>
    /// No CRCCheck is set here, so the action's own default algorithm applies.
    /// </summary>
    public static IProtocolReadAction ReceiveDataWithCRC(Getter<int> amount, Getter<uint> timeout)
    {
        var action = new ReceiveCRCDataAction(amount);
        action.SetDynamicTimeout(timeout);
        return action.Named("Receive Data with CRC check");
    }

    /// <summary>
    ///     sends the ByteArray 
    /// </summary>
    public static IProtocolAction SendData(ByteArray data)
        => SendData(() => data);

    /// <summary>
    ///     sends the ByteArray 
    /// </summary>
    public static IProtocolAction SendData(Getter<ByteArray> data)
        => new SendDataAction(data);

    /// <summary>
    ///     same as <see cref="SendData"/> but appends the calculation result of <see cref="CRCChecker.GetCRC(byte[]?)"/> to the command
    /// </summary>
    public static IProtocolAction SendDataWithCRC(ByteArray data)
        => SendDataWithCRC(() => data);

    public static IProtocolAction SendDataWithCRC(Getter<ByteArray> data)
        => new SendDataWithCRCAction(data);

    /// <summary>
    /// Sends a Command and checks retrieved ack
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="ACK_Timeout"></param>
    /// <returns></returns>
    public static IProtocolAction SetupCommand(ByteArray cmd, uint ACK_Timeout = 0)
        => Steps(
            SendData(cmd).Named("Send Command"),
            GetEchoACK(cmd, ACK_Timeout)).Named("Command Setup");

    //--- Combinators, general and specific


    public static IProtocolAction Steps(params IProtocolAction[] steps)
    {
        var action = new ProtocolActionComposite();
        action.AddRange(steps.ToArray());
        return action;
    }


    /// <summary>
    /// SetupCommand already reads one echo plus code; GetACK then reads a second reply of
    /// cmd.Length + 1 bytes and checks only its last byte. For a 3-byte command that is 4 bytes,
    /// then another 4.
    /// </summary>
    public static Protocol DeviceCommand(ByteArray cmd, uint timeout = 0)
        => Run(
            SetupCommand(cmd),
            GetACK(cmd, timeout)
        );

    /// <summary>
    /// <see cref="SetupCommand(ByteArray, uint)"/> with <see cref="ProtocolBuilders.GetEchoACK(ByteArray,uint)"/>
    /// </summary>
    /// <param name="command"></param>
    /// <param name="timout"></param>
    /// <returns></returns>
    public static IProtocolAction SendCommandGetACK(ByteArray command, uint timout)
        =>
        Steps(
            SendData(command).Named("Send Command"),
            GetEchoACK(command, timout)).Named("Command Setup");



    /// <summary>
    /// Builds a new Protocol holding self first and then the next steps in order; self is not
    /// changed.
    /// </summary>
    public static Protocol Then(this IProtocolAction self, params IProtocolAction[] next)
        => Run([self, .. next]);

    /// <summary>
    /// The same for a list of steps written as an array: <c>new IProtocolAction[] { ... }.Run()</c>.
    /// </summary>
    public static Protocol Run(this IEnumerable<IProtocolAction> steps) => Run(steps.ToArray());

    public static Protocol Run(params IProtocolAction[] steps)
    {
        var protocol = new Protocol();
        // The spread copies the params array, so later changes by the caller to that array do not
        // reach the protocol.
        protocol.AddRange([.. steps]);
        return protocol;
    }

    public static IProtocolReadAction Return(Func<Failable<ByteArray>> result)
        => Execute((handle) => Task.FromResult(result()), "Return");
    
    public static IProtocolAction Return(Func<Failable> result)
        => Execute((handle) => Task.FromResult(result()), "Return");

    public static IProtocolAction Do(Action invoke) 
        => new ProtocolNullAction(invoke);
    /// <summary>
    /// same as <see cref="WithHandle"/> but does not return any value <br/>
    /// Example usage could be: <br/> - deactivate certain event handlers
    /// </summary>
    public static IProtocolAction WithHandle(Func<ICommHandle, Task<Failable>> invoke)
        => new ProtocolExecuteAction(invoke);

    /// <summary>
    /// Allows for more flexible changes on the <see cref="ICommHandle"/> and returns a <see cref="ByteArray"/> <br/>
    /// Example usage could be: <p/>
    /// - write to a file, requiring a read of the response from the device RAM <br/>
    /// - reboot the device and getting documentation from the device, or detecting the existence of a secondary sensing part (like in the B2 head)
    /// </summary>
    public static IProtocolReadAction WithHandle(Func<ICommHandle, Task<Failable<ByteArray>>> invoke)
        => new ReturnDataAction(invoke);

    /// <summary>
    /// Runs time.Wait() inside the step, so the pause happens when the protocol runs, not when it
    /// is built.
    /// </summary>
    public static IProtocolAction Wait(uint time)
        => Do(() => NorleRo.Threading.Timers.Wait(time));

    /// <summary>
    /// Same as Do, but allows more complex constructs. 
    /// </summary>
    /// <param name="constructor"></param>
    /// <returns></returns>
    public static IProtocolAction Apply(Getter<IProtocolAction> constructor)
        => new ProtocolActionConstructor(constructor);

    /// <summary>
    /// shortcut to forward Failable
    /// </summary>
    public static Protocol ErrorProtocol(Exception error)
    {
        // The exception becomes the failed Failable, so running this protocol always fails with
        // that error.
        var p = new Protocol();
        p.Add(Return(() => error));
        return p;
    }

    /// <summary>
    /// get output from the protocol action and output it otemly as a getter.
    /// </summary>
    /// <param name="self"></param>
    /// <param name="forward"></param>
    /// <returns></returns>
    public static IProtocolAction ForwardOutput(this IProtocolReadAction self, out Getter<ByteArray> forward)
    {
        // The getter reads Output only when called; called before self has run, it returns
        // whatever Output holds then.
        forward = () => self.Output;
        return self;
    }

    /// <summary>
    /// Executes the self, and if it succeds attached/executes the next action.
    /// </summary>
    /// <param name="self"></param>
    /// <param name="forward"></param>
    /// <returns></returns>
    public static IProtocolAction ForwardOutput(this IProtocolReadAction self, Action<ByteArray> forward)
    {
        return self.ForwardOutput(() => self.Output, forward).Named(self);
    }

    /// <summary>
    /// forward is called only when self succeeds; on failure the result passes through and forward
    /// is never called.
    /// </summary>
    public static IProtocolAction ForwardOutput(this IProtocolAction self, Getter<ByteArray> output, Action<ByteArray> forward)
        => Execute(async handle =>
        {
            var result = await self.Execute(handle);
            if (result) forward(output());
            return result;
        }, "ForwardOutput").Named(self);

    public static IProtocolAction CollectOutput(this IProtocolReadAction self, out Getter<ByteArray> outputGetter)
    {
        // One vector per built step, so when the step runs again, as in Repeat, the outputs pile
        // up and the getter flattens all of them in order.
        var outputs = new ByteArrayVector();
        outputGetter = outputs.Flatten;
        return Execute(async handle =>
        {
            var result = await self.Execute(handle);
            if (result) outputs.Add(self.Output);
            return result;
        }, "CollectOutput").Named(self);
    }

    public static IProtocolReadAction ExtractValue(this IProtocolReadAction self, PacketLengthDelegate extractValue, out Getter<int> ValueGetter)
    {
        // Stays 0 until the step has succeeded once; on failure the last extracted value is kept.
        var value = 0;
        ValueGetter = () => value;
        return
            Execute(async handle =>
            {
                var result = await self.Execute(handle);
                if (result)
                {
                    value = extractValue(self.Output);
                }
                return result;
            }, "ExtractValue")
        .SetOutput(() => self.Output) // forward Output
        .Named(self);
    }

    public static RepeatProtocolBuilder Repeat(params IProtocolAction[] steps)
        => new()
        {
            Steps = steps
        };

    /// <summary>
    /// The check runs only on a successful receive; a failed receive is returned as it is.
    /// </summary>
    public static IProtocolReadAction GetResponse(int ResponseLength, uint timeout, Acknowledge acknowledge)
        => Execute(async handle =>
        {
            var responseData = await ReceiveData(ResponseLength, timeout).Named("Get Response").ExecuteRead(handle);
            // The acknowledge result replaces the data only when it fails; otherwise the received
            // bytes are the step's result.
            if (responseData                                       
                && acknowledge(handle.ConnectedDevice, responseData) 
                    .Failed(out var failedCheck)            
               ) return failedCheck;                                
            return responseData;
        }, "Get Response");

    public static IProtocolReadAction GetResponse(ByteArray command, int Responselength, uint timeout,  CommandAcknowledge responseCheck)
        => Execute(async handle =>
        {
            var responseData = await ReceiveData(Responselength, timeout).Named("Get Response").ExecuteRead(handle);
            if (responseData                                       
                && responseCheck(handle.ConnectedDevice, command, responseData)
                    .Failed(out var failedCheck)            
               ) return failedCheck;                                
            return responseData;
        }, "Get Response");

    public static IProtocolReadAction GetACK(int length, uint timeout)
        => GetResponse(length, timeout, ResponseChecks.ResponseCode);


    /// <summary>
    /// Retrieves the response code ACK of the device 
    /// </summary>
    /// <param name="command"></param>
    public static IProtocolReadAction GetACK(ByteArray command, uint timeout, CommandAcknowledge? additionalResponseChecks = null)
    {
        // Extra checks run before the response code check, so their error is returned first when
        // both fail.
        CommandAcknowledge ackCheck = (device, a, response) =>
        {
            if (additionalResponseChecks?.Invoke(device, a, response)?.Failed(out var err_check) == true)
                return err_check;
            else if (ResponseChecks.ResponseCode(device, response).Failed(out var err))
                return err;
            return true;
        };

        // Reply length is the command length plus one trailing response code byte.
        return GetResponse(command, command.Length+1, timeout, ackCheck).Named("Get ACK");
    }

    /// <summary>
    /// The ACK of the terminal and release-transmitter commands: the reply is the expected response
    /// plus one code byte, and a code other than 0x00 fails as a
    /// <see cref="IxdaVel.ErrorHandling.ResponseCodeException{TResponseCodes}"/> of that code table.
    /// Extra checks run first, as in <see cref="GetACK(ByteArray, uint, CommandAcknowledge?)"/>.
    /// </summary>
    public static IProtocolReadAction GetACK<TResponseCode>(ByteArray response, uint timeout, CommandAcknowledge? additionalResponseChecks = null)
        where TResponseCode : Enum
    {
        var codeCheck = HeaderChecks.SpecificResponseCode<TResponseCode>();
        CommandAcknowledge ackCheck = (device, expected, reply) =>
        {
            if (additionalResponseChecks?.Invoke(device, expected, reply) is { Failed: true } failed)
                return failed;
            return codeCheck.CheckArray(expected, reply);
        };
        return GetResponse(response, response.Length + 1, timeout, ackCheck).Named("Get ACK");
    }

    /// <summary>
    /// <see cref="GetACK{TResponseCode}"/> that also checks the reply echoes the expected response.
    /// </summary>
    public static IProtocolReadAction GetEchoACK<TResponseCode>(ByteArray response, uint timeout)
        where TResponseCode : Enum
        => GetACK<TResponseCode>(response, timeout, ResponseChecks.Echo).Named("Get Echo ACK");

    /// <summary>
    /// Receives an ACK whose length follows from the response it answers, and runs each check on
    /// (response, reply) in order; the first failing check is the result. The reply is the output.
    /// </summary>
    public static IProtocolReadAction ReceiveACK(Getter<ByteArray> responseCommand, LengthDelegate ResponseLength, Getter<uint> timeout, params ArrayCheck[] checks)
        => Execute(new ReadProtocolDelegate(async handle =>
        {
            var reply = await ReceiveData(ResponseLength(responseCommand), timeout).Named("Receive ACK").ExecuteRead(handle);
            if (reply.Failed) return reply;
            foreach (var check in checks)
            {
                if (check.CheckArray(responseCommand(), reply.Value!).Failed(out var error))
                    return error!;
            }
            return reply;
        }), "Receive ACK");

    /// <summary>
    /// The header ACK of the terminal and release-transmitter reads: the packet length stands as
    /// two big-endian bytes from position numBytes of the header, as in
    /// <see cref="ReceivePacketHeaderACK(ByteArray, uint, int, out Getter{int})"/>.
    /// </summary>
    public static IProtocolAction ReceivePacketHeader(ByteArray response, uint timeout, int numBytes, out Getter<int> valueGetter)
        => ReceivePacketHeaderACK(response, timeout, numBytes, out valueGetter);

    /// <summary>
    /// <see cref="ReceivePacketHeader(ByteArray, uint, int, out Getter{int})"/> with the response
    /// codes of <typeparamref name="TResponseCode"/>.
    /// </summary>
    public static IProtocolAction ReceivePacketHeader<TResponseCode>(ByteArray response, uint timeout, int numBytes, out Getter<int> valueGetter)
        where TResponseCode : Enum
        => GetACK<TResponseCode>(response, timeout).ExtractValue(
                (ByteArray reply) => reply.Slice(numBytes, 2).ToShort(Endian.Big), out valueGetter
                ).Named("Receiving Packet ACK");

    /// <summary>
    /// The bootloader header ACK: the packet length is the numBytes bytes from startByte, big-endian.
    /// </summary>
    public static IProtocolAction ReceivePacketHeader(ByteArray command, uint timeout, int startByte, int numBytes, out Getter<int> valueGetter)
        => GetACK(command, timeout).ExtractValue(
                (ByteArray reply) => (int)reply.ExtractValue(startByte, numBytes, Endian.Big), out valueGetter
                ).Named("Receiving Packet ACK");

        /// <summary>
        /// Checks if the command, and the response code are healthy.
        /// </summary>
        /// <param name="timeout"></param>
    public static IProtocolReadAction GetEchoACK(ByteArray command, uint timeout)
        =>  GetACK(command, timeout, ResponseChecks.Echo).Named("Get Echo ACK");


    /// <summary>
    /// see: <see cref="ReceivePacketHeaderACK(ByteArray, uint, PacketLengthDelegate, out Getter{int})"/>
    /// </summary>
    public static IProtocolAction ReceivePacketHeaderACK(ByteArray command, uint timeout, int bytePositionOfValue, out Getter<int> valueGetter, CommandAcknowledge ack)
        => GetACK(command, timeout, ack).ExtractValue(
                (ByteArray response) => response.Slice(bytePositionOfValue, 2).ToShort(Endian.Big), out valueGetter
                ).Named("Receiving Packet ACK");

    /// <summary>
    /// see <see cref="ReceivePacketHeaderACK(ByteArray, uint, PacketLengthDelegate, out Getter{int})"/> 
    /// </summary>
    public static IProtocolAction ReceivePacketHeaderACK(ByteArray command, uint timeout, int bytePositionOfValue, out Getter<int> valueGetter)
        => GetACK(command, timeout).ExtractValue(
                (ByteArray response) => response.Slice(bytePositionOfValue, 2).ToShort(Endian.Big), out valueGetter
                ).Named("Receiving Packet ACK");

    /// <summary>
    /// receives the packetHeader as a ACK. It then Checks if the response is sane and calculates the rest of the packet length.
    /// it then outputs the packet perperly.
    /// </summary>
    /// <param name="timeout"></param>
    /// <param name="valueGetter"></param>
    /// <returns></returns>
    public static IProtocolAction ReceivePacketHeaderACK(ByteArray command, uint timeout, PacketLengthDelegate packageLength, out Getter<int> valueGetter, CommandAcknowledge ack)
        => GetACK(command, timeout, ack).ExtractValue(packageLength, out valueGetter).Named("Receiving Packet ACK");

    /// <summary>
    ///  see <see cref="ReceivePacketHeaderACK(ByteArray, uint, PacketLengthDelegate, out Getter{int}, CommandAcknowledge)"/>
    /// </summary>
    /// <param name="timeout"></param>
    /// <param name="valueGetter"></param>
    /// <returns></returns>
    public static IProtocolAction ReceivePacketHeaderACK(ByteArray command, uint timeout, PacketLengthDelegate packageLength, out Getter<int> valueGetter)
        => GetACK(command, timeout).ExtractValue(packageLength, out valueGetter).Named("Receiving Packet ACK");

    /// <summary>
    /// Very useful constructor for asyncronous code, and debugging using breakpoints
    /// </summary>
    /// <param name="function"></param>
    /// <returns></returns>
    public static IProtocolAction Execute(this ProtocolDelegate function, [CallerMemberName]string name = "")
        => WithHandle(async (ICommHandle handle) =>
        {
            // Keeps the step name in scope while the delegate runs, so anything reported inside it
            // can use that name.
            using var _ = IProtocolAction.ScopedName(name);
            return await function(handle);
        }).Named(name);
    /// <summary>
    /// Very useful constructor for asyncronous code, and debugging using breakpoints
    /// </summary>
    /// <param name="function"></param>
    /// <returns></returns>
    public static IProtocolReadAction Execute(this ReadProtocolDelegate function, [CallerMemberName]string name = "")
        => WithHandle(async (ICommHandle handle) =>
        {
            using var _ = IProtocolAction.ScopedName(name);
            return await function(handle);
        }).Named(name);

}
