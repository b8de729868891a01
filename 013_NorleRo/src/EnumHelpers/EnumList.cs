/*
 * Collects named integer values and numbers each entry added without an explicit value from a
 * counter that starts at the given value.
 */
using NorleRo.Interfaces;

namespace NorleRo.EnumHelpers;

public class EnumList : List<EnumValue>, IMayHaveName
{
    public string Name { get; set; } = "Enum";
    private int _incrementStartValue = 0;

    public EnumList(){}

    public EnumList(int incrementStartValue)
    {
        this._incrementStartValue = incrementStartValue;
    }

    public void Add(string name, int value)
    {
        this.Add(new EnumValue(name, value));
    }

    public void Add(string name)
    {
        // The post-increment hands out the current counter value before advancing it.
        // Explicit-value adds leave the counter alone, so with start 5, Add("A"), Add("B", 10),
        // Add("C") gives 5, 10, 6.
        this.Add(new EnumValue(name, this._incrementStartValue++));
    }


}
