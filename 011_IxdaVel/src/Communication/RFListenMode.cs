/*
 * Starts RF listen mode. Start returns a protocol delegate that sends the enable frame carrying
 * the requested frequency, then keeps reading single bytes from the handle and logging each
 * result.
 */
using System;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;

namespace IxdaVel.Communication
{
    public class RFListenMode
    {

        /// <summary>
        /// The enable and disable frames differ only in byte 5.
        /// </summary>
        ByteArray listenCommandEnable = ByteList.Create(new int[] { 35, 0, 0, 0, 0, 1, 0 });
        ByteArray listenCommandDisable = ByteList.Create(new int[] { 35, 0, 0, 0, 0, 0, 0 });

        public ProtocolDelegate Start(float frequency)
        {
            return async (ICommHandle Handle) =>
            {
                // The frequency is rounded to an int (433.6 becomes 434) and written as four bytes
                // into bytes 1–4 of the enable frame.
                byte[] arg = Convert.ToInt32(frequency).ToByteArray(4);

                ByteArray cmd = listenCommandEnable.Edit()
                    .SetFromIndex(1, arg)
                    .ToByteArray();

                var send = await Handle.Send(cmd, "Send Listen Command");

                // A failed send ends the delegate with the send's exception before any reading
                // starts.
                if (send.Failed)
                {
                    return send.Exception;
                }

                while (true)
                {
                    var resp = await Handle.Receive(1, "yap");
                    if(resp.Success)
                       Log.Information($"{resp}");
                    else
                        Log.Information($"Failed");
                }
            };
        }
        public void RFReset()
        {
        }
        public void Listen(float frequency)
        {

        }

        void StayinBootloader(int time)
        {

        }
    }
}
