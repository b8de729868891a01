/*
 * Collects every Parameter exposed as a static property of the parsed subsystems into one flat
 * list. TestClass runs the same parse through Failable.Try.
 */
using System.Collections.Generic;
using LanmeDex.Types;
using MoreLinq;
using LanmeDex.Parameters;
using NorleRo.Reflexion;
using NorleRo.Classes;

namespace LanmeDex.Parameters.Parsers;

internal sealed class ParameterParser
{
    public List<Parameter> Parse()
    {
        //Configuring
        var subsSerializer = new ParameterSubsytemParser();

        //Deserializing


        var subsystems = subsSerializer.Parse();

        List<Parameter> parameters = new List<Parameter>();
        foreach (var item in subsystems)
        {
            // Values are appended in subsystem order, and no duplicates are removed.
            item.GetStaticPropertyValues<Parameter>().ForEach(parameters.Add);
        }

        return parameters;
    }

    //optional test for IO
    public Failable TestClass() => Failable.Try(Parse);
}
