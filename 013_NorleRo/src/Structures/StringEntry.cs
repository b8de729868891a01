/*
 * Named entries whose IDs come from one static IDGenerator shared by all instances, so each
 * construction draws the next ID; the Create overload with out id returns it beside the entry.
 */
using NorleRo.Interfaces;

namespace NorleRo.Structures;

public class StringEntry : IEntry
{
    public static StringEntry Create(string name)
        => new StringEntry(name);

    public static StringEntry Create(string name, out int id)
    {
        var entry =  Create(name);
        id = entry.ID;
        return entry;
    }


    static IDGenerator idGen = new IDGenerator();

    public string Name { get; }
    public int ID { get; }

    public StringEntry(string name){
        this.ID = idGen.Next;
        this.Name = name;
    }
}

public class StringTreeDefinition:TreeDefinition<StringEntry>
{
    public StringTreeDefinition() { }
}
