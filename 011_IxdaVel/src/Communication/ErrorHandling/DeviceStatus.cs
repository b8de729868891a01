/*
 * Exceptions for failed device connections and failed bootloader jumps. DeviceConnectException
 * records why in ErrorReason: a message-only exception keeps None, one wrapping an inner exception
 * is marked Error, and the code constructor sets the reason directly. BLE narrows it to Bluetooth
 * links. Its UnspecificDevice factory builds the error for a connect attempt made without a
 * concrete device.
 */
using System;
using IxdaVel.Exceptions;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace IxdaVel.Communication.ErrorHandling
{
    public class DeviceConnectException : DeviceDriverException
    {
        public class BLE : DeviceConnectException
        {
            public static BLE UnspecificDevice(IDeviceIdentifier device) => new($"Connecting Bluetooth devices requires a specific device ({device})");

            public BLE(string message) : base(message, Code.Error)
            {
            }

            public BLE(string message, Exception inner) : base(message, inner)
            {
            }            
        }

        public Code ErrorReason { get; } = Code.None;
        public enum Code
        {
            Handshake,
            NoResponse,
            Error,
            None
        }

        public DeviceConnectException(string message)
            : base(message)
        {
        }
        public DeviceConnectException(string message, Code code)
            : base(message)
        {
            ErrorReason = code;
        }
        public DeviceConnectException(string message, Exception inner)
            :base(message, inner)
        {
            ErrorReason = Code.Error;
        }
    }

    public class BootloaderJumpException : DeviceDriverException
    {
        public BootloaderJumpException(string message)
            :base(message)
        {
        }        

        /// <summary>
        /// The Firmware subclass lets callers catch this failure kind apart from the general
        /// bootloader jump error.
        /// </summary>
        public class Firmware : BootloaderJumpException 
        { 
            public Firmware(string message)
                :base(message)
            {
            }
        }
    }
}
