/*
 * Extends a dynamic list of device identifiers with an optional current stick and a refresh
 * operation that returns a completable, so callers can follow when the refresh finishes.
 */
using System.Reactive;
using DallaDex.Data;
using DallaDex.FileSystem;
using DallaDex.Processing;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceLists
{
    public interface IBluetoothDeviceList : IDynamicList<IDeviceIdentifier>
    {
        IOptional<BLE_Stick> CurrentStick { get; }

        /// <summary>
        /// Aktualisiert die Geräteliste
        /// </summary>
        ICompletable RefreshList();
    }
}
