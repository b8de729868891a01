/*
 * Checks a device reply and returns a Failable. The code checks read the reply's last byte, where
 * 0x00 is success and any other value becomes a ResponseCodeException. Echo compares the reply's
 * leading bytes with the command. ResponseEvaluationAction runs a list of evaluations over one
 * reply in order and stops at the first failure.
 */
using System.Runtime.CompilerServices;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;


namespace IxdaVel.ProtocolFramework
{
    public static class ResponseChecks
    {
        public static CommandAcknowledge TranslatedResponseCode(Func<byte, string> meaning)
        => (HardwareIdentifier _, ByteArray _, ByteArray response) =>
            {
                var code = response.Last();
                // For example, a reply ending in 0x05 gives an exception carrying code 5 and
                // meaning(5).
                return (code != 0x00)
                    ? new ResponseCodeException(code, meaning(code))
                    : true;
            };
        public static Acknowledge ResponseCode
            = (HardwareIdentifier device, ByteArray response) =>
            {
                var code = response.Last();
                return (code != 0x00)
                    ? new ResponseCodeException(code, device)
                    : true;
            };

        public static CommandAcknowledge Echo
            = (HardwareIdentifier _, ByteArray cmd, ByteArray response)
            => (!cmd.SequenceEqual(response.Take(cmd.Length)))
                    ? new ResponseEvaluationException("Echo Response Missmatch")
                    : true;

    }

    public class ResponseEvaluation : Named
    {
        public delegate Failable _eval(ByteArray Command, ByteArray response);
        /// <summary>
        /// An evaluation created without setting Evaluation always fails.
        /// </summary>
        public _eval Evaluation { get; init; } = (_, _) => new NotImplementedException("");
    }

    public class ResponseEvaluationAction
    {
        private readonly Getter<ByteArray> command;
        private readonly List<ResponseEvaluation> checks;

        public ResponseEvaluationAction(Getter<ByteArray> command, List<ResponseEvaluation> checks)
        {
            this.command = command;
            this.checks = checks;
        }
        /// <summary>
        /// The command defaults to an empty array, so checks that compare against it see no bytes.
        /// </summary>
        public ResponseEvaluationAction(List<ResponseEvaluation> checks) : this(() => new ByteArray(), checks) { }

        /// <summary>
        /// The response getter is read only when the returned action executes.
        /// </summary>
        public IProtocolAction Response(Getter<ByteArray> response)
            => ProtocolBuilders.Return(() => OnResponse(response()))
                .Named("Response Evaluation");

        public Failable OnResponse(ByteArray input)
        {
            var cmd = command();
            // An empty reply fails before any check runs.
            if (input.Length == 0) return new Exception("Response Code of length 0");
            try
            {
                foreach (var check in checks)
                {
                    var result = check.Evaluation(cmd, input);
                    if (result.Failed)
                    {
                        return result.Exception;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
