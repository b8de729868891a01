/*
 * Wraps parameter reads and writes as DeviceAccessFunctions. Each one serializes a request, hands
 * the bytes to the hardware API through HardwareDeviceAccess.Access, and returns a failed result's
 * exception. Read parses the reply into a ParameterList with the request's user flag. Telemetry
 * reads the factory list and then the user list and merges them. ParameterWriteAccess builds on
 * these: it can write the device time, then writes a configuration list.
 */
using System;
using System.Linq;
using DallaDex.Processing;
using IxdaVel.API;
using LanmeDex.Data;
using LanmeDex.DeviceCommands;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class ParameterReadAccess
    {
        /// <summary>
        /// Returns the raw reply bytes without parsing them into parameters.
        /// </summary>
        public DeviceAccessFunction<ByteArray> ReadRequest(ParameterDeviceRequest request)
        => new (access =>
        {
            var bytes = request.Serialize();
            return HardwareDeviceAccess.Access(access, api => api.ReadParameter(access.Device, bytes), nameof(ReadRequest));
        });

        public DeviceAccessFunction<ParameterList> Read(ParameterList list)
        => new (async access =>
        {
            // A ParameterWriteList is copied into a plain ParameterList that keeps the user flag,
            // so the read request is serialized from a plain list and not from a write list.
            if (list is ParameterWriteList) list = new(list, list.IsUserParameter);
            var bytes = list.Serialize();
            var result = await HardwareDeviceAccess.Access(access, api => api.ReadParameter(access.Device, bytes), $"Reading {list.Name} Parameter");

            if (result.Failed)
            {
                return result.Exception;
            }
            // A successful reply is parsed into a new ParameterList carrying the requested list's
            // user flag.
            return new ParameterList(result, list.IsUserParameter);
        });

        public DeviceAccessFunction Write(ParameterWriteRequest writeList)
        => new (async access =>
        {
            var bytes = writeList.Serialize();
            var result = await HardwareDeviceAccess.Access(access, api => api.WriteParameter(access.Device, bytes), "Write");

            if (result.Failed)
            {
                return result.Exception;
            }
            return result;
        });

        public DeviceAccessFunction Write(ParameterList list)
        => new (async access =>
        {
            // A list that is not already a ParameterWriteList is wrapped in one, so the write is
            // always serialized from a write list.
            var writeRequest = list is ParameterWriteList writeList ? writeList : new ParameterWriteList(list);
            var bytes = writeRequest.Serialize();
            var result = await HardwareDeviceAccess.Access(access, api => api.WriteParameter(access.Device, bytes), "Write");

            if (result.Failed)
            {
                return result.Exception;
            }

            return result;
        });

        public DeviceAccessFunction WriteWithValidation(ParameterList list)
        => new (async access =>
        {
            var result = await HardwareDeviceAccess.InvokeTraced(Write(list), access, nameof(WriteWithValidation), $"Write(list)");
            if (result.IsFalse(out Exception e)) return e;

            // The read-back uses a fresh list with the same parameters and user flag. Validation
            // consists of that read succeeding; the returned values are not inspected.
            var result2 = await HardwareDeviceAccess.InvokeTraced(Read(new ParameterList(list.IsUserParameter) { list.ToArray() }), access, nameof(WriteWithValidation), $"Read(new ParameterList(list.IsUserParameter) {{ list.ToArray() }})");
            if (result2.IsFalse(out e)) return e;

            if (result2.Failed)
            {
                return result2.Exception;
            }
            return true;
        });

        public DeviceAccessFunction<DeviceTelemetry> DeviceTelemetry()
        => new (async (access) =>
        {
            var UserTelemetry = ParameterList.UserTelemetry;
            var FactroyTelemetry = ParameterList.Telemetry;


            // Factory telemetry is read first, and its failure ends the function before the user
            // list is read.
            var factoryResult = await HardwareDeviceAccess.InvokeTraced(Read(FactroyTelemetry), access, nameof(DeviceTelemetry), "Read(factory)");
            if (factoryResult.Failed)
            {
                return factoryResult.Exception;
            }
            var result = await HardwareDeviceAccess.InvokeTraced(Read(UserTelemetry), access, nameof(DeviceTelemetry), "Read(user)");
            if (result.Failed)
            {
                return result.Exception;
            }

            // The merged telemetry records the accessed device as its owner.
            return new DeviceTelemetry(factoryResult, result)
            {
                Owner = access.Device,
            };
        });
    }
    public class ParameterWriteAccess
    {
        private ParameterReadAccess parameterAccess = new ();
        public DeviceAccessFunction WriteConfiguration(ParameterList Configuration, bool setDeviceTime = false)
        => new (async access =>
        {
            // Reports the start through access.Notify before any device write.
            access.Notify($"Configuration started for a {access.Device.DeviceType.FriendlyName()}");

            bool isIDCOnfig = true;

            
            if (setDeviceTime)
            {
                // Setting the time comes before the configuration write, and a failure there
                // returns without writing the configuration.
                var result1 = await WriteDeviceTime().Invoke(access);
                if (result1.Failed)
                {
                    return result1.Exception;
                }
            }

            Failable result2;

            if (isIDCOnfig)
            {
                result2 = await parameterAccess.Write(Configuration).Invoke(access);
            }
            else
            {
                result2 = await parameterAccess.WriteWithValidation(Configuration).Invoke(access);
            }
            return result2;
        });

        public DeviceAccessFunction WriteDeviceTime()
        {
            return new((DallaDex.Processing.IDeviceAccess access) =>
            {
                // One UtcNow reading feeds the parameter value, the list name and the
                // notification, so all three show the same instant.
                DateTime utcNow = DateTime.UtcNow;

                // The time parameter goes into a non-user list and is sent through the same Write
                // path as any other list.
                var list = new ParameterList(isUserParameter: false)
                {
                    ParameterTable.SYSTEM._05_Device_Time.AddParameterValue(utcNow)
                }.Named($"{utcNow:dd.MM.yy, HH:mm:ss}");

                access.Notify($"Setting Device Time to {utcNow:dd.MM.yy, HH:mm:ss}");

                return parameterAccess.Write(list).Invoke(access);
            });
        }
    }
}
