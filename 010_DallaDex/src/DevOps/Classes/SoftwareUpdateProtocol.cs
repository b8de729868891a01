using System;
using System.Threading.Tasks;
using CoreLib.Networking;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.DevOps.Classes;

/// <summary>
/// Defines a simple update protocol for self-updating an application, using
/// a named pipe. This file defines the interface on both ends, both
/// <para><see cref="Updater"/> and <see cref="Client"/></para>
/// </summary>
///
/// Define a named pipe (using some ID) for the communication pipe between both ends.
/// Define a set of messages, that are recognised by both ends.
/// Lets define these messages with structured data (JSON).
///
/// Sequence:
/// The Client cannot overwrite its own resources while running (think DLL files).
/// Thus, the Client tells the Updater which resources to relocate, which necessitate an update.
/// The Updater validates the request and responds.
/// The Client tells the Updater that it is shutting down.
/// The Updater then relocates the resources and launches the relocated executable (using optional arguments).
///
public sealed class SoftwareUpdateProtocol
{
    const int RECEIVE_TIMEOUT = 10000;

    public class Message { }

    /// <summary>
    /// This is the first message the client sends. Paths and folders are plain strings.
    /// </summary>
    public sealed class UpdateArguments : Message
    {
        public required _version Version { get; set; }
        public required _exe ExecutableName { get; set; }
        public required string SourceFolder { get; set; }
        public required string TargetFolder { get; set; }

        public class _exe
        {
            public int? ProcessID;
            public required string SourcePath;
            public required string TargetPath;
        }
        public class _version
        {
            public required string Current { get; set; }
            public required string Next { get; set; }
        }
    }

    public sealed class KillingMyself : Message
    {
        /// <summary>
        /// The Updater sleeps this long after receiving the message, so the client can exit and
        /// release its files before they are overwritten.
        /// </summary>
        public int WaitPeriodMS = 500;
    }

    public sealed class Response : Message, IHasResult
    {
        /// <summary>
        /// Success defaults to true, so a failure must set it to false explicitly.
        /// </summary>
        public bool Success { get; set; } = true;
        public enum ErrorType
        {
            InvalidSource,
            InvalidDestination,
            AdminPrivilegesMissing,
        }

        public _error? Error { get; set; }

        public class _error
        {
            public required string Message;
            public required ErrorType Kind;
        }
    }

    public sealed class Updater
    {
        public interface IValidation
        {
            SoftwareUpdateProtocol.Response ValidateArguments(SoftwareUpdateProtocol.UpdateArguments arguments);
        }

        public enum state
        {
            NegotiatingArguments,
            Confirm,
            WaitingForApplicationClose
        }

        public async Task<Failable<UpdateArguments>> InitUpdateTask(ICommunication.JSON comm, IValidation validation, Action<state>? tracker = null)
        {
            tracker = tracker ?? ((state _) => { });

            tracker(state.NegotiatingArguments);

            // The first message must be UpdateArguments. A receive failure ends the task before
            // any response is sent.
            var update_packet = await comm.Receive<UpdateArguments>(0);

            if (update_packet.Failed)
                return update_packet.Exception;

            var response = validation.ValidateArguments(update_packet);

            // The response is sent even on failure, so the client learns the reason before the
            // Updater gives up.
            tracker(state.Confirm);

            // Send response
            await comm.Send(response);

            // If everything is all right, the Updater can tell the Client to shut down.

            if (!response.Success)
                return new Exception();


            // KillingMyself is awaited only after a successful validation.
            tracker(state.WaitingForApplicationClose);

            // Client has confirmed Update request, and is awaiting shut down.
            var kill = await comm.Receive<KillingMyself>(0);

            if(kill.Failed)
                return kill.Exception;

            await Task.Delay(kill.Value.WaitPeriodMS);

            // The arguments are returned only after the client's wait period, so installation
            // never starts earlier.
            return update_packet;
        }
    }

    public sealed class Client
    {
        /// <summary>
        /// This returns true only after the shutdown notice is sent. The caller must then exit
        /// within the requested 1000 ms.
        /// </summary>
        public async Task<Failable> InitUpdater(ICommunication.JSON comm, UpdateArguments arguments)
        {
            var error = await comm.Send(arguments);

            if(error.Failed)
                return error.Exception;

            var resp = await comm.Receive<Response>(0);

            if (resp.Failed)
                return resp.Exception;

            // Error may be missing, in which case the exception message is null.
            if (!resp.Value.Success)
                return new Exception(resp.Value.Error?.Message);

            error = await comm.Send(new KillingMyself { WaitPeriodMS = 1_000 });

            if (error.Failed)
                return error.Exception;

            return true;
        }
    }
}
