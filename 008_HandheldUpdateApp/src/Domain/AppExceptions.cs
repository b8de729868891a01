/*
 * Static helpers that sort exceptions into cancellation and device-offline cases and give the text
 * shown to the user, which is the exception's message.
 */
using DallaDex.Exceptions;
using IxdaVel.Communication.ErrorHandling;
using System;

#pragma warning disable


namespace HandheldUpdateApp.Domain
{
    public class AppExceptions
    {
        public static bool IsCancelation(Exception exception)
            => exception is OperationCanceledException;

        /// <summary>
        /// Only a CommInterfaceException with code DeviceOffline, or any DeviceNotFoundException,
        /// counts as offline. Null and every other type fall through to false.
        /// </summary>
        public static bool IsOfflineException(Exception exception)
            => exception switch
            {
                CommInterfaceException comm => comm.CommErrorCode switch
                { 
                    CommErrorCode.DeviceOffline => true,
                    _ => false,
                },

                DeviceNotFoundException => true,

                _ => false,
            };

        public static string Friendly(Exception ex)
            => ex.Message;

        
    }
}
