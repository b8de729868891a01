/*
 * Defines a memory location of an address and a byte count, identified by its address, and a named
 * Telemetry list of MemoryValue entries.
 */
using System.Collections.Generic;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess
{
    public class MemoryField : IHasID
    {
        public int Address;
        public ushort Count;

        public int ID => Address;
    }


    public class Telemetry : Named
    {
        public Telemetry() { }
        public List<MemoryValue> Adresses = [];
    }
}
