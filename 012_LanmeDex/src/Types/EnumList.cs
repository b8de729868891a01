/*
 * A named list of enum values in which entries added without a value are numbered automatically.
 */
using System.Collections.Generic;
using NorleRo.Interfaces;

namespace LanmeDex.Types;

public class EnumList : List<EnumValue>, IMayHaveName
{
    public string Name { get; set; } = "Enum";

    private int _incrementStartValue = 0;
    
    public EnumList() { }

    public EnumList(int incrementStartValue)
    {
        _incrementStartValue = incrementStartValue;
    }

    public void Add(string name, int value) => base.Add(new EnumValue(name, value));
    /// <summary>
    /// Automatic values count on from the start value and ignore explicit ones. For example,
    /// starting at 1, Add("a"), Add("b", 7), Add("c") gives 1, 7 and 2.
    /// </summary>
    public void Add(string name) => base.Add(new EnumValue(name, _incrementStartValue++));
}
