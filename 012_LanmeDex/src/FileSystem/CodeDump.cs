/*
 * Turns a ParameterList into C# source text that rebuilds it, and turns such text back into
 * parameters. DumpParameters formats each parameter as a tuple literal, and CodeFileDump wraps
 * these in a collection initializer and writes the result to a file. ToParameterList passes the
 * entries of a populated ParameterListCodeDump through ParameterSerializer to get parameters
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace LanmeDex.FileSystem;

public class ParameterListCodeDump : List<ParameterListCodeDump.ParameterDump>
{

    public record ParameterDump(int ID, ByteArray Value)
        : IHasID, IHasValue<ByteArray>
    {
        public override string ToString()
        {
            // Each byte becomes a two-digit hex literal, so bytes 10 and 255 give "0x0A,0xFF" and
            // the entry prints as (5, ByteArray.Create(0x0A,0xFF)).
            string data = string.Join(",", from b in Value select "0x" + b.ToString("X2"));
            return $"({ID}, ByteArray.Create({data}))";
        }
    }
    /// <summary>
    /// A collection initializer element written as (5, x) calls Add with one tuple argument, so
    /// this overload lets the generated text compile.
    /// </summary>
    public void Add((int ID, ByteArray Data) item)
        => Add(new ParameterDump(item.ID, item.Data));


    public string DumpParameters(ParameterList parameterList)
    {
        var param = parseParameters(parameterList);
        // The "\n," separator puts each entry after the first on its own line, led by the comma
        // that the initializer needs between elements.
        return string.Join("\n,", param);
    }
    private List<ParameterDump> parseParameters(ParameterList parameterList)
    {
        return [.. from p in parameterList select new ParameterDump(p.ID, p.Value.Data)];
    }
}

public static class ParameterDumpExtensions
{
    public static void CodeFileDump(this ParameterList self, FilePath path)
    {
        var str = new ParameterListCodeDump().DumpParameters(self);
        string definition = "(new ParameterListCodeDump(){" + str + "}).ToParameterList();";
        path.WriteFile(definition);


    }

    public static ParameterList ToParameterList(this ParameterListCodeDump self)
    {
        var serializer = new Serialization.ParameterSerializer();
        return new([.. from v in self select (Types.Parameter<Types.ParameterValue>)serializer.Deserialize(v.ID,v.Value)], false);
       

    }
}
