/*
 * Represents a physical unit symbol with a magnitude prefix. Each named static property builds a
 * fresh instance. A StaticPropertyParser_Named over Unit lists these properties for AllDefined and
 * TryGet, and Get maps a symbol back to its property. Equality and hashing use only Name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using NorleRo.Interfaces;
using NorleRo.Types;
using NorleRo.Extensions;
using NorleRo.Parsers;


namespace LanmeDex.Types
{
    [DebuggerDisplay("{Magnitude}{Name}")]
    public class Unit : IHasName
    {
        private static StaticPropertyParser_Named<Unit> parser = new StaticPropertyParser_Named<Unit>();
        /// <summary>
        /// Static initializers run in textual order, so parser exists before this list is built;
        /// the empty-named NullUnit is left out.
        /// </summary>
        public static IEnumerable<Unit> AllDefined { get; } = parser.DefinedElements.Where(o => o.Name != "");

        /// <summary>
        /// A new Unit per access matters because SetMagnitude mutates and returns the same object;
        /// sharing one instance would pass a magnitude on to every user.
        /// </summary>
        public static Unit Seconds { get => new Unit("s"); }
        public static Unit Ampere { get => new Unit("A"); }
        public static Unit Volt { get => new Unit("V"); }
        public static Unit Watt { get => new Unit("W"); }
        public static Unit AmpereHour { get => new Unit("Ah"); }
        public static Unit Hertz { get => new Unit("Hz"); }
        public static Unit Decibel { get => new Unit("dBm"); }
        public static Unit Celsius { get => new Unit("°C"); }
        public static Unit NullUnit { get => new Unit(""); }

        public static bool TryGet(string name, out Unit foundUnit)
        {
            foundUnit = null!;
            var rt = parser.Search(name, out foundUnit);
            if (rt)
            {
                // The parser's match is replaced by a fresh instance from Get, so the caller can
                // set its magnitude freely.
                foundUnit = Unit.Get(name);
            }
            return rt;
        }

        /// <summary>
        /// Any unknown symbol yields a NullUnit with an empty name instead of failing.
        /// </summary>
        public static Unit Get(string name) => name switch
        {
            "s" => Unit.Seconds,
            "A" => Unit.Ampere,
            "V" => Unit.Volt,
            "W" => Unit.Watt,
            "Ah" => Unit.AmpereHour,
            "Hz" => Unit.Hertz,
            "°C" => Unit.Celsius,
            "dBm" => Unit.Decibel,
            _ => Unit.NullUnit,
        };



        public string Name { get; set; } = "";
        public Magnitude Magnitude { get; private set; } = Magnitude.Plain;

        private Unit(string Name) { this.Name = Name; }

        public Unit SetMagnitude(Magnitude order)
        {
            this.Magnitude = order;
            return this;
        }


        /// <summary>
        /// Only Name is compared, so 1 kV equals 1 V; GetHashCode also uses only Name to match.
        /// </summary>
        public override bool Equals(object? obj)
        {
            Unit? rt = obj as Unit;
            return ((rt != null) && (this.Name == rt.Name)); 
        }
        public override int GetHashCode() => this.Name?.GetHashCode() ?? 0;
        public override string ToString() => (this.Magnitude.Name + this.Name);

    }
}
