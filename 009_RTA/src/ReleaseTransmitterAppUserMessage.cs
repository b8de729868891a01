/*
 * Turns exceptions from device communication into warning messages for the user and holds the
 * fixed multi-line prompt texts. The exception switch checks its cases top to bottom. Handshake
 * and NoResponse connection errors get fixed texts. An unallowed device names the device ID that
 * is missing a keyfile. A busy device gets an empty text, and anything else shows the exception's
 * own message.
 */
using DevUI.GUI_Elements;
using NorleRo.Formatters;
using IxdaVel.Communication.ErrorHandling;
using RTA.HardwareComm;
using Message = DevUI.GUI_Elements.Message;

namespace RTA;

internal static class ReleaseTransmitterAppUserMessage
{

   /// <summary>
   /// The property has an expression body, so every read builds a new descriptor.
   /// </summary>
   public static ExceptionDescriptor ExceptionFormater   
      => new (ex =>
      {
         var errormsg = ex switch
         {
            DeviceConnectionException { ErrorReason: DeviceConnectionException.Code.Handshake } 
               => "Communication Error to device",
            DeviceConnectionException { ErrorReason: DeviceConnectionException.Code.NoResponse } 
               => "Failure. No device has been detected",
            UnallowedDeviceException fEx 
               => $"Keyfile for Drop Off {fEx.Device.DeviceID} not found.",
            DeviceBusyException => "",
            _ => ex.Message
         };
         
         return new Message(errormsg)
         {
            Type = MessageType.Warning
         };
      });
      

   /// <summary>
   /// Each prompt is built once when the class is initialised and then cast to string; the last
   /// entry in every array is empty.
   /// </summary>
   public static string ConnectComment { get; } = (string)new MultiLineText(new []
   {
      "Attempting device communication.", 
      "Please apply magnet as specified in the user manual",""
   });
   public static string FirmwareComment { get; } = (string)new MultiLineText(new []
   {
      "Initiating firmware update.", 
      "Do not unplug Release Transmitter",""
   });
      
   public static string WriteConfigComment { get; } = (string)new MultiLineText(new []
   {
      "Updating drop off configuration.", 
      "Please apply magnet as specified in the user manual",""
   });
   public static string DeviceTimeComment { get; } = (string)new MultiLineText(new []
   {
      "Setting Device Time", 
      "Please apply magnet as specified in the user manual",""
   });
}
