/*
 * Provides building blocks for composing protocol steps and reporting their failures.
 * PrococolException nests through InnerException, so GetProtocolTrace can print the chain of step
 * names and GetFailureException can reach the underlying cause. ArrayCheck wraps a predicate over
 * two byte arrays, and HeaderChecks builds the common ones for response codes and echoed commands.
 * ProtocolReturnAction and ReadProtocolComposite capture bytes read during execution. The Do
 * extension chains follow-up actions onto a read action while keeping that action's output as the
 * result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using NorleRo.Linq;
using IxdaVel.Communication.ErrorHandling;
using NorleRo.Classes;
using NorleRo.Interfaces;
using IxdaVel.Driver;

namespace IxdaVel.ProtocolFramework
{

    /// <summary>
    /// Thrown when an error occurs while executing a protocol (far off).
    /// </summary>
    public class PrococolException : Exception, IHasName
    {
        public string Name { get; } = "";
        public PrococolException(string step)
        { Name = step; }
        public PrococolException(IHasName carrier) : this(carrier.Name)
        { }

        public PrococolException(string step, Exception innerException)
            : base(step, innerException)
        { Name = step; }

        public Exception GetFailureException()
        {
            // Recurses through nested protocol exceptions and returns the first non-protocol inner
            // exception. If the chain ends without one, the innermost protocol exception itself is
            // returned.
            if (InnerException is PrococolException p) return p.GetFailureException();
            else if (InnerException != null) return InnerException;
            return this;
        }

        List<string> getTrace()
        {
            // Levels without a name add no entry, and a non-protocol inner exception adds its
            // Message and ends the chain. Example: "Init" wrapping "Read" wrapping a timeout gives
            // "Init -> Read -> " followed by the timeout's message.
            List<string> trace = new List<string>();
            if (Name != "") trace.Add(Name);
            if (InnerException!=null)
            {
                if (InnerException is PrococolException pex) trace.AddRange(pex.getTrace());
                else trace.Add(InnerException.Message);
            }

            return trace;
        }
        public string GetProtocolTrace()
        {
            return string.Join(" -> ", getTrace());
        }
    }

    public class ArrayCheck : IMayHaveName, IHasName
    {
        /// <summary>
        /// Adapts a single-array predicate by ignoring the first array, so both constructors end up
        /// storing a two-array predicate.
        /// </summary>
        public ArrayCheck(ArrayCheckPredicate check, string Name = "")
            : this((arg, value) => check(value), Name)
        { }
        /// <summary>
        /// The default accepts everything; both constructors replace it.
        /// </summary>
        ArrayComparePredicate checkPredicate = (argument, value) => true;
        public string Name { get; set; } = "";
        public ArrayCheck(ArrayComparePredicate check, string Name = "")
        {
            checkPredicate = check;
            this.Name = Name;
        }

        /// <summary>
        /// In the header checks below, the first array is the command sent and the second is the
        /// response.
        /// </summary>
        public Failable CheckArray(ByteArray argument, ByteArray value)
            => checkPredicate(argument, value);
    }
    public static class ArrayCheckExtensions
    {
        public static ArrayCheck Named(this ArrayCheckPredicate self, string name) => new ArrayCheck(self).Named(name);

    }

    /// <summary>
    /// A common protocol action, that stores the read data after execution.
    /// </summary>
    public class ProtocolReturnAction : ProtocolNullAction, IProtocolReadAction
    {
        /// <summary>
        /// Reads external state information.
        /// </summary>
        readonly Func<Failable<ByteArray>> resultOutput = null;
        /// <summary>
        /// If executed: Executes readaction and gets output...
        /// </summary>
        readonly IProtocolReadAction readAction = null;
        public ByteArray Output { get; private set; } = new ByteArray();
        /// <summary>
        /// Gets an output while executing a protocol step
        /// </summary>
        /// <param name="resultOutput"></param>
        public ProtocolReturnAction(Func<Failable<ByteArray>> resultOutput)
        {
            this.resultOutput = resultOutput;
        }

        public ProtocolReturnAction(IProtocolReadAction readAction)
        {
            this.readAction = readAction;
        }

        /// <summary>
        /// Uses the wrapped read action when one was given, otherwise the delegate. Output changes
        /// only on success, so a failed run leaves the earlier bytes in place.
        /// </summary>
        public override async Task<Failable> Execute(ICommHandle handle)
        {
            if (readAction != null)
            {
                LastResult = await readAction.Execute(handle);
                if (LastResult.Success) Output = readAction.Output;
                return true;
            }
            else
            {
                var result = resultOutput();
                if (result.Success) Output = result.Value;
                return result;
            }
        }

        /// <summary>
        /// Relies on implicit conversions: Output on success, otherwise the failure's exception.
        /// </summary>
        public async Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle)
        {
            var result = await Execute(handle);
            return result.Success ? Output : result.Exception;
        }
    }
    public static class HeaderChecks
    {
        public static ArrayCheck ResponseCode
        {
            get => SpecificResponseCode<DeviceResponseCode>().Named("Header Response Code");
        }

        public static ArrayCheck SpecificResponseCode<TResponseCode>()
            where TResponseCode : System.Enum
        {
            // Reads the last header byte as a response code. 0x00 passes, and any other byte is
            // wrapped in a ResponseCodeException of the requested enum.
            ArrayCheckPredicate resulCheck = (header) =>
                header.Last() == 0x00 ? Failable.Ok() : new Failable(new ResponseCodeException<TResponseCode>(header.Last()));
            return new ArrayCheck(resulCheck).Named($"{nameof(TResponseCode)} Response Code");
        }

        public static ArrayCheck CmdEchoResponse
        {
            // Compares all but the last byte. For example, a 5-byte command is checked against the
            // first 4 bytes taken from the response.
            get => new ArrayCheck((cmd, response) => EchoResponse(array => array.Length - 1)(cmd, response)).Named("Echo Response Check");
        }

        public static ArrayComparePredicate EchoResponse(Func<ByteArray, int> bytes)
            => (command, response) =>
            {
                var check = bytes(command);
                var trimmedCmd = command.TakeMax(check);
                var trimmedResponse = response.TakeMax(check);
                return (trimmedCmd.SequenceEqual(trimmedResponse) ? Failable.Ok() : Failable.Error(new HeaderException("Command/Response missmatch.")));
            }
            ;


    }


    public static class ProtocolExtensions
    {
        public static IProtocolReadAction Do(this IProtocolReadAction self, params Func<IProtocolReadAction, IProtocolAction>[] followingActions)
        {
            // The composite reports self's output, so the whole chain reads as the first action's
            // result even though follow-ups run after it.
            var composite = new ReadProtocolComposite(() => self.Output);
            composite.Add(self);
            // ToArray calls the factories now, when the chain is built, and each factory receives
            // self so it can read that output later.
            composite.AddRange(followingActions.Select(makeAction => makeAction(self)).ToArray());
            return composite;
        }
    }

    public static class ProtocolDelegateExtensions
    {
        public static NorleRo.Predicate AsDelegate(this bool value) => new NorleRo.Predicate(() => value);
    }

    /// <summary>
    /// A protocol step that hands down the output of the previous step...
    /// </summary>
    public class ReadProtocolComposite : ProtocolActionComposite, IProtocolReadAction
    {
        readonly Func<ByteArray> outputGetter;
        /// <summary>
        /// The getter runs on every access, so the value reflects its source after execution rather
        /// than at construction.
        /// </summary>
        public ByteArray Output => outputGetter();

        public ReadProtocolComposite(Func<ByteArray> outputGetter)
        {
            this.outputGetter = outputGetter;
        }
        public ReadProtocolComposite(IProtocolReadAction previous)
            : this(() => previous.Output)
        { }

        public async Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle)
        {
            var result = await Execute(handle);
            return result.Success ? Output : result.Exception;
        }

    }
}
