/*
 * Models host-to-device protocol steps as records and renders them as Mermaid sequence-diagram
 * text. HOST and DEVICE name the two participants used in every arrow and note. Each record's
 * AsDiagram method produces body lines, which printDiagramm wraps with the diagram header and the
 * participant declarations. Generic records take the command and response types as type
 * parameters, while the non-generic AcknowledgedMessage takes them as Type values so its diagram
 * can print their class names.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Extensions;

namespace IxdaVel.ProtocolRedo
{ 
    public partial class RedoProtocols
    {
        /// <summary>
        /// These values are both the participant ids declared in the header and the endpoints of
        /// every arrow, so diagrams stay consistent only because all strings interpolate these
        /// constants.
        /// </summary>
        public const string HOST = "host";
        public const string DEVICE = "device";

        private static TimeSpan USB_ACK_TIMEOUT = TimeSpan.FromSeconds(2);


        public interface IByteCompare {

            bool SequenceEqual(IByteCompare other, params int[] indicies);



        }


        public class Message : ByteField, IByteCompare
        {

            public bool SequenceEqual(IByteCompare other, params int[] indicies)
            {
                throw new NotSupportedException();
            }
        }


        public interface IPacketResponse {
            public int Length { get; }
        }





        public record AcknowlededMessage<TCommand>(TimeSpan Timeout) : IStep where TCommand : Message, IByteCompare
        {
           /// <summary>
           /// The record copy constructor carries over the original's Timeout, and each nested
           /// level keeps the earlier fields while adding its own expression, first a validation
           /// and then a Retrieval.
           /// </summary>
           public record Ack<TResponse>(AcknowlededMessage<TCommand> original, Expression<Func<TResponse, Failable>> validation) : AcknowlededMessage<TCommand>(original) where TResponse : Message;
           public record Ack<TResponse, TResult>(Ack<TResponse> command, Expression<Func<TResponse, TResult>> Retrieval) : Ack<TResponse> (command, command.validation) where TResponse : Message;
        }
      
       public  IProtocolActionB<int> ExpectResponse<TResponse>(Message cmd, Func<TResponse, Validation> validation, Expression<Func<TResponse, int>> GetLength)
        {
            return null;
        }


        public IProtocolActionB<int> ExpectLength<TResponse>(Message cmd, Func<TResponse, Validation> validation, Expression<Func<TResponse, int>> GetLength)

        {
            return null;
        }

        static bool sequenceEqual(int length, ByteArray cmd, ByteArray response)
        {
            return true;
        }



        public enum StepClass
        {
            AcknowlededMessage=0
        }


        /// <summary>
        /// Produces one Mermaid arrow line, for example Sending("Ping") gives "host -&gt;&gt;
        /// device : Ping".
        /// </summary>
        public string Sending(string what)
        {
            return $"{HOST} ->> {DEVICE} : {what}";
        }



        /// <summary>
        /// The header uses \r\n but body lines are joined with \n alone, so printDiagramm("a", "b")
        /// yields "sequenceDiagram\r\nparticipant host\r\nparticipant device\r\n\r\na\nb\r\n".
        /// </summary>
        private static string printDiagramm(params string[] parameters)
        {
            return $"sequenceDiagram\r\nparticipant {HOST}\r\nparticipant {DEVICE}\r\n\r\n{string.Join("\n",parameters)}\r\n";
        }

        public static void Hello()
        {

            var inst = new IxdaVel.Communication.RFProtcols().ReadSchedule(Types.VASScheduleType.GPS, true);

            printDiagramm(transformPipi(inst));


            // Through the base record, this instance's diagram shows "host ->> device :
            // USBCommand" and "device ->> host : EchoResponse".
            var pipi = new AcknowledgedMessage<USBCommand, EchoResponse>(Validations.Ok);


            var test2 = new AcknowledEchoMessage(typeof(USBCommand));



            printDiagramm(test2.AsDiagram());

        }

        public enum Validations
        {
            Echo,
            Ok
        }
        /// <summary>
        ///  Device sends the command back as ACK
        /// </summary>
        /// <param name="Command"></param>
        public record AcknowledEchoMessage(Type Command)
        {
            /// <summary>
            /// The text does not depend on Command, so every instance renders the same request, ACK
            /// reply and Success == 0x00 note.
            /// </summary>
            public virtual string AsDiagram() =>
    $"note over {HOST}, {DEVICE} : Initialize Read Data Protocol\r\n{HOST} ->> {DEVICE} : Initialize Read Data Protocol\r\n{DEVICE} ->> {HOST} : ACK\r\nnote right of {HOST} : Success == 0x00 ";
        }

        /// <summary>
        /// Defines MEssage
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Response"></param>
        public record AcknowledgedMessage(Type Command , Type Response, Validations Validations)
        {
            /// <summary>
            /// The last line is a self-arrow on the host labelled with the enum name, for example
            /// "host -&gt;&gt; host : Ok validating".
            /// </summary>
            public virtual string AsDiagram() => $"note over {HOST}, {DEVICE} : Initialize Read Data Protocol\r\n{HOST} ->> {DEVICE} : {Command.Name}\r\n{DEVICE} ->> {HOST} : {Response.Name}\r\nnote right of {HOST} : Initializing Protocol\r\n{HOST} ->> {HOST} : {Validations} validating";

        }

        /// <summary>
        /// Forwards typeof of both type arguments to the base record, so AsDiagram prints their
        /// Name values.
        /// </summary>
        public record AcknowledgedMessage<TCommand, TResponse>(Validations Validations) : AcknowledgedMessage(typeof(TCommand), typeof(TResponse), Validations);

        public record AcknowledgedMessage<TCommand, TResponse, TResult>(TimeSpan Timeout, Expression<Func<TResponse, bool>> Valid);

        public record Receiving(string What);




        public class USBCommand : Message
        {
            public int Instruction;
        }

        /// <summary>
        /// Deriving from USBCommand gives the response an Instruction field alongside Length and
        /// Success.
        /// </summary>
        public class EchoResponse : USBCommand
        {
            public int Length;
            public byte Success;
        }

       



        public delegate Validation ExpectedRespone(Message Command, Message Response);
    }
}
