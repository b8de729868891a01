/*
 * Builds multi-step operations from the terminal's single add, remove and list calls, and keeps a
 * TerminalDevice's stored list in step with what the terminal reports. Each change is followed by
 * reading the device list back, so success means the terminal actually lists the expected collars,
 * not merely that it accepted the command. Batch add and batch remove stop sending after the first
 * failure, record the skipped items as failed, and then check each item against the reread list.
 */
using NorleRo.Classes;
using NorleRo.Types;
using NorleRo.Linq;
using NorleRo.Interfaces;

using LanmeDex;

using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Devices;

namespace DallaDex.Communication
{
    public static class TerminalCommExtensions
    {
        public static async Task<Failable> ConnectNewDevice(this ITerminalComm self, TerminalDevice terminal, uint CollarID)
        {
            // Goes through the verifying numeric AddDevice overload below, so the collar is
            // connected only after the terminal lists it.
            var addResult = await self.AddDevice(terminal, CollarID);
            if (addResult)
            {
                terminal.ConnectCollar(addResult.Value);
                return true;
            }

            return addResult.Exception;
        }
        public static async Task<Failable> RefreshDeviceList(this ITerminalCommSlim self, TerminalDevice terminal)
        {
            var collarList = await self.GetDeviceList(terminal);

            if (!collarList) return collarList;

            // The stored list is replaced only when its selection differs from what the terminal
            // reported.
            if (!terminal.StoredDevices.IsEqualSelection(collarList.Value!)) terminal.UpdateDeviceList(collarList);
            return true;
        }
        public static async Task<Failable> RemoveFromDeviceList(this ITerminalCommSlim self, TerminalDevice terminal, IDeviceIdentifier CollarID)
        {
            // A collar that is absent from the stored list counts as already removed, and no
            // command is sent.
            if (!terminal.StoredDevices.ContainsID(CollarID, out _)) return true;
            var removed = await self.RemoveDevice(terminal, CollarID);

            if (!removed) return removed;

            // After a successful remove, the whole list is read again and stored, rather than the
            // entry being dropped locally.
            var collarList = await self.GetDeviceList(terminal);
            if (!collarList) return collarList.Exception;
            terminal.UpdateDeviceList(collarList);
            return true;
        }

        public static async Task<Failable<CollarList?>> AddDevices(this ITerminalComm self, TerminalDevice terminal, params uint[] collarIDs)
        {
            IEnumerable<IDeviceIdentifier> collars = collarIDs.Select(terminal.CreateDevice);

            List<DeviceAddResult> results = new();

            // Once an add fails, later IDs are not sent; for IDs 1, 2, 3 with 2 failing, the
            // results are true, false, false, and 3 carries the not-executed exception.
            bool goodSoFar = true;
            foreach (var id in collars)
            {
                Failable result;
                if (goodSoFar)
                {
                    result = await self.AddDevice(terminal, id);
                    goodSoFar &= result;
                }
                else result = new Exception("Task has not been executed");
                
                results.Add(new(result.Success, id) { Exception = result.Exception });
            }

            var collarList = await self.GetDeviceList(terminal);   // Make sure what was sent is what we GOT
            if (!collarList) return collarList.Exception;

            goodSoFar = true;
            foreach (var result in results)
            {
                // Each ID must have been accepted and must also appear in the reread list; one
                // miss fails the whole call even though the list was read.
                bool good = result.Added && (collarList.Value!).Contains(d => d.DeviceID == result.ID.DeviceID);
                goodSoFar &= good;
            }

            return goodSoFar ? collarList : new Exception("Can't be bothered to explain");
        }

        /// <summary>
        /// RemoveDevices reuses this record, where Added means the remove command succeeded.
        /// </summary>
        public record DeviceAddResult(bool Added, IDeviceIdentifier ID)
        {
            public Exception? Exception { get; init; }
        }
        public static async Task<Failable<CollarList?>> RemoveDevices(this ITerminalComm self, TerminalDevice terminal, params IDeviceIdentifier[] collarIDs)
        {
            List<DeviceAddResult> results = new();

            bool goodSoFar = true;
            foreach (var id in collarIDs)
            {
                Failable result;
                if (goodSoFar)
                {
                    result = await self.RemoveDevice(terminal, id);
                    goodSoFar &= result;
                }
                else result = new Exception("Task has not been executed");

                results.Add(new(result.Success, id) { Exception = result.Exception });
            }

            var collarList = await self.GetDeviceList(terminal);   // Make sure what was sent is what we GOT
            if (!collarList) return collarList.Exception;

            goodSoFar = true;
            foreach (var result in results)
            {
                // The presence check is inverted for removals: the ID must be absent from the
                // reread list.
                bool good = result.Added && !(collarList.Value!).Contains(d => d.DeviceID == result.ID.DeviceID);
                goodSoFar &= good;
            }

            return goodSoFar ? collarList : new Exception("Can't be bothered to explain");
        }
        
        /// <summary>
        /// Builds the identifier from the number, adds it, and returns it only once the terminal's
        /// list shows that DeviceID.
        /// </summary>
        public static async Task<Failable<IDeviceIdentifier>> AddDevice(this ITerminalComm self, TerminalDevice terminal, uint CollarID)
        {
            var collar = terminal.CreateDevice(CollarID);
            var collarResult = await self.AddDevice(terminal, collar);
            
            if (!collarResult) return collarResult.Exception!;

            var collarList = await self.GetDeviceList(terminal);    // Make sure what was sent is what we GOT
            if (!collarList) return collarList.Exception;

            // Compares DeviceID with the raw number; a collar the terminal accepted but does not
            // list produces an error naming that collar.
            if (collarList.Value!.Contains(d => d.DeviceID == CollarID))
            {
                return Failable.Ok(collar);
            }
            Exception err = new($"{collar} could not be added.");
            return err;
        }
    }
}
