/*
 * Compares a written parameter list with the list read back from the device. A written parameter
 * whose definition ID is absent from the readback fails as missing. One whose value differs from
 * the device value fails with both texts in the message, unless it is the SYSTEM._04_CollarID
 * parameter. The result is true when nothing failed, otherwise a DeviceWriteException holding
 * those failures.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Communication;

public class ParameterWriteResultInterpreter
{
    public Failable Check(ParameterList writeList, ParameterList readbackList)
    {
        List<WriteResult> result = new();

        // Presence is decided by definition ID, so only parameters in containedInReadback are
        // looked up below.
        writeList.SplitOnPredicate(param => readbackList.Contains(p => p.Definition.ID == param.Definition.ID), out var containedInReadback, out var missingInReadback);

        missingInReadback.ForEach(p => result.Add(Missing(p)));

        Dictionary<int, ParameterValue> readbackLookup = readbackList.AsValueLookup();

        foreach (var param in containedInReadback)
        {
            var onDevice = readbackLookup[param.ID];
            // For example, writing 5 and reading back 5 passes, while writing 5 and reading back 7
            // records "Should: 5, on device: 7" unless the collar ID parameter is involved.
            if (param.Value.IsEqual(onDevice) || canDiffer(param)) continue;

            result.Add(Diff(param, onDevice));
        }

        var failures = result.SelectFailures();

        // An empty failure set converts to a successful Failable.
        Failable ok = failures.Any() ? new DeviceWriteException(failures) : true;

        return ok;
    }

    private bool canDiffer(Parameter parameter)
    {
        return parameter.ID == ParameterDefinitions.SYSTEM._04_CollarID.ID;
    }

    WriteResult Diff(Parameter<ParameterValue> should, ParameterValue current) => failedresult(should, "Invalid Device Value. Should: " + should.Value.Text + ", on device: " + current.Text);

    WriteResult Failed(Parameter writeParam) => failedresult(writeParam, "Written Parameter is invalid");

    WriteResult Missing(Parameter writeParam) => failedresult(writeParam, "Failed to retrieve written Parameter");

    WriteResult failedresult(Parameter param, string message) => new(param, message);
}
