/*
 * Gives traceable scopes an integer ID and a settable name; fresh IDs come from one static
 * generator shared through ITraceable. A Traceable built from another copies its ID and name and
 * passes the other to DisposeWith, so both print the same tag.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace NorleRo.Tracing;

public interface ITraceable : IEntry, IHasName, IHasID, IScope, ICleanUp, IDisposable, IMayHaveName
{
    public static IDGenerator IDGen { get; } = new();

    public class Implementation : Scope, ITraceable
    {
        public int ID { get; init; } = IDGen.Next;
        public string Name { get; set; } = "";

        public Implementation ()
        {
        }
    }
}

public class Traceable : Scope, ITraceable
{

    #region Traceable
    public int ID { get; }
    public string Name { get; set; } = "";
    #endregion


    public Traceable(ITraceable? other = null)
    {
        if (other == null)
        {
            ID = ITraceable.IDGen.Next;
            Name = "";
        }
        else
        {
            ID = other.ID;
            Name = other.Name;
        }
        if (other != null)
        {
            this.DisposeWith(other);
        }
    }

    public override string ToString()
    {

        // X2 prints the ID in uppercase hex padded to two digits, so ID 10 with name "io" gives
        // "[0A] io".
        return $"[{ID:X2}] {Name}";
    }
}
