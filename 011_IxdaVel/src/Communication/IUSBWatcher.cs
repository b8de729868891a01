/*
 * Exposes a single event that signals a change in devices.
 */
using System;

namespace IxdaVel.Communication
{
    public interface IUSBWatcher
    {
        event EventHandler DeviceChangedEvent;
    }
}
