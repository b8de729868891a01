/*
 * Declares contracts for connecting and for parameter transfer. IConnectComm either connects
 * through a control device within an identifier scope, returning the identifier found, or connects
 * directly to a device. IParameterComm writes or reads a ParameterList on a given device.
 * IDeviceParameterComm does the same without naming a device.
 */
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Reactive;
using NorleRo.Classes;
using LanmeDex.Data;
using IxdaVel.Communication;
using LanmeDex.DevCommands;
using DallaDex.Data;
using IxdaVel.Types;
using DallaDex.Classes;
using NorleRo.Types;
using DallaDex.FileIO;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Configuration.Devices;
using NorleRo.Interfaces;
using NorleRo.Generics;
using DallaDex.Exceptions;
using DallaDex.Configuration;
using Serilog;

namespace DallaDex.Communication
{
    public interface IConnectComm: IDeviceAccessor
    {
        public Task<Failable<IDeviceIdentifier>> Connect(ControlDevice controldevice, IDeviceIdentifier scope);
        
        public Task<Failable> Connect(DRANOVEXDevice RFDevice);
    }

    public interface IParameterComm : IDeviceAccessor
    {
        public Task<Failable> Write(DRANOVEXDevice device, ParameterList list);

        public Task<Failable<ParameterList>> Read(DRANOVEXDevice device, ParameterList list);
    }

    public interface IDeviceParameterComm
    {
        public Task<Failable> Write(ParameterList list);

        public Task<Failable<ParameterList>> Read(ParameterList list);
    }
}
