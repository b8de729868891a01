/*
 * Adds extension methods to PipeConnection for enum values and typed JSON messages. Enums travel
 * as their text form on one line and are turned back into values on receipt. WithJsonProtocol
 * wraps an open connection in JsonProcessPipeAdapter, which writes each message as one line of
 * JSON and deserializes each received line. Failures are returned as failed Failable values rather
 * than thrown.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Text.Json.Serialization;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.JSON;
using NorleRo.Threading;
using NorleRo.Types;
using Timeout = NorleRo.Threading.Timeouts;

namespace CoreLib.Networking
{
    public static class ICommunicationExtensions
    {
        public static ICommunication.JSON WithJsonProtocol(this PipeConnection self, JSONSerializer serializer)
        {
            // The adapter takes over the connection: disposing the adapter disposes the pipe
            // connection too.
            return new JsonProcessPipeAdapter(self, serializer);
        }

        public static Task SendEnum<TEnum>(this PipeConnection self, TEnum _enum)
            where TEnum : Enum => self.Send($"{_enum}");

        public static async Task<Failable<TEnum>> ReceiveEnum<TEnum>(this PipeConnection self, int timeout = 0)
            where TEnum : Enum
        {
            try
            {
                Failable<string> f = await self.ReceiveText(timeout);

                // Enums.TryGetValue turns the received text into TEnum. A name with no match gives
                // a failure that carries the type name and the received text.
                if (Enums.TryGetValue(f, out TEnum result))
                    return result;

                return new Exception($"Cast exception {typeof(TEnum).Name} {f}");
            }
            catch (Exception e)
            {
                return e;
            }
        }


        internal class JsonProcessPipeAdapter : ICommunication.JSON
        {
            private readonly PipeConnection comm;
            private readonly JSONSerializer serializer;

            public JsonProcessPipeAdapter(PipeConnection openedPipe, JSONSerializer serializer)
            {
                comm = openedPipe;
                this.serializer = serializer;
            }

            public bool IsOpen => comm.IsOpen;

            public void Dispose()
            {
                comm.Dispose();
            }

            public async Task<Failable<TMessage>> Receive<TMessage>(int timeout = 0)
            {
                Failable<string> receiving = await comm.ReceiveText(timeout);
                // A read failure, such as a timeout, nothing received or a broken pipe, is passed
                // on unchanged before any deserialization is tried.
                if (receiving.Failed) return receiving.Exception;

                try
                {
                    return serializer.Deserialize<TMessage>(receiving);
                }
                catch
                {
                    return new Exception("Cast exception " + typeof(TMessage).Name);
                }
            }

            public async Task<Failable> Send<TMessage>(TMessage message)
            {
                try
                {
                    // Serialization errors are caught below and returned in the same way as send
                    // failures.
                    string json = serializer.Serialize(message, typeof(TMessage));
                    return await comm.Send(json);
                }
                catch (Exception e)
                {
                    return e;
                }
            }
        }
    }
}
