/*
 * Renders a device's telemetry as a configuration text file: a header block, a blank line, then
 * one block per parameter group. GetConfigText takes the merged parameter list from printer and
 * groups it by subsystem. It works out one name-column width shared by all blocks, then joins the
 * blocks with blank lines. Inside each block, a user-settable parameter gets three rows: an
 * ID-less row, a default row and a user row. The device-time parameter and parameters that are not
 * user-settable get one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using DallaDex.Communication;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DallaDex.Classes;

public class ConfigFileTextGenerator : TelemetryTextGenerator
{
    private const string usrToken = "   (User) ";
    private const string factToken = "   (Default) ";
    public override string GenerateText(DeviceTelemetry telemetry)
    {

        return NorleRo.Formatters.Friendly.AsText(new string[] {
            ConfigFileHeader.Header("Information file", telemetry.Owner).AsText("\n"),
            "",
            GetConfigText(telemetry) }, "\n");
    }
    public string FileName => "Configuration file";
    private string GetConfigText(DeviceTelemetry telemetry)
    {
        var parameters = printer.MergeUserWithFactory(telemetry);
        var groups = printer.GroupBySubsytem(parameters);
        // Returning early here keeps the Max calls below from running on an empty sequence, which
        // would throw.
        if (parameters.Empty())
            return "";
        var MaxLength = parameters.SelectNames().Max(n => n.Length);
        if (telemetry.UserParamter.Any())
        {
            // User rows carry a name prefix, so the width allows for the longer of the two tokens
            // (13 characters against 10). For example, a 20-character user parameter name gives a
            // width of 33.
            var userMax = factToken.Length + telemetry.UserParamter.SelectNames().Max(n => n.Length);
            if (MaxLength <= userMax)
                MaxLength = userMax;
        }
        var odata = groups.Select(g =>
        {
            return AsParameterGroupBlock(g, MaxLength, telemetry.UserParamter);
        });
        return string.Join("\n\n", odata);
    }
    enum rowKind { normal, multiple, factory, user }
    /// <summary>
    /// Turns each parameter into one or more (parameter, kind) rows, then formats each row as a
    /// tab-separated ID, padded name and value.
    /// </summary>
    private string AsParameterGroupBlock(TelemetryFilePrinter.GroupedParameter group, int MaxLength, ParameterList userParameter)
    {
        // The device time is always printed as a single row, even when its access marks it as a
        // user parameter.
        Predicate<Parameter> timeFn = p => p.ID == ParameterTable.SYSTEM._05_Device_Time.ID;
        List<(Parameter, rowKind)> pkind = new List<(Parameter, rowKind)>();
        foreach (var p in group.Parameters)
        {
            if (timeFn(p))
            {
                pkind.Add((p, rowKind.normal));
                continue;
            }
            if (!p.Access.IsUserParam)
            {
                pkind.Add((p, rowKind.normal));
                continue;
            }
            // When the user list holds this parameter, the unlabelled and user rows show the
            // user's value. Otherwise they are built from p itself.
            if (printer.isDefined(userParameter, p, out var User))
            {
                pkind.Add((User, rowKind.multiple));
                pkind.Add((p, rowKind.factory));
                pkind.Add((User, rowKind.user));
                continue;
            }
            pkind.Add((p, rowKind.multiple));
            pkind.Add((p, rowKind.factory));
            pkind.Add((new(p), rowKind.user));
        }
        // ID is the subsystem and parameter number as two hex digits each. For example, subsystem
        // 3 and parameter 0x1A give "031A".
        ToString<Parameter> _idfactory = p => $"{(int)p.Definition.Subsystem:X2}{p.Definition.Parameter:X2}";
        // The user ID sets the high bit of the subsystem byte, so the same example gives "831A".
        ToString<Parameter> _idUSR = p => $"{(int)p.Definition.Subsystem | 0x80:X2}{p.Definition.Parameter:X2}";
        ToString<(Parameter, rowKind)> idPart = pKind =>
        {
            // Multiple rows get six spaces instead of a bracketed ID, so the columns stay aligned.
            return pKind.Item2 switch
            {
                rowKind.normal => "[" + _idfactory(pKind.Item1) + "]",
                rowKind.factory => "[" + _idfactory(pKind.Item1) + "]",
                rowKind.user => "[" + _idUSR(pKind.Item1) + "]",
                _ => "      "
            };
        };
        ToString<(Parameter, rowKind)> namePart = pKind =>
        {
            return pKind.Item2 switch
            {
                rowKind.factory => factToken + pKind.Item1.Name,
                rowKind.user => usrToken + pKind.Item1.Name,
                _ => pKind.Item1.Name ?? ""
            };
        };

        // Every name is padded to the shared width, so values line up across all groups.
        var rows = pkind.Select(kp => (idPart(kp), namePart(kp).PadRight(MaxLength), valuePart(kp.Item1)));
        var outrows = rows.Select(gr => $"\t{gr.Item1}\t\t{gr.Item2}\t\t{gr.Item3}");
        return $"{group.Subsystem}\n{string.Join("\n", outrows)}";
    }

    private string valuePart(Parameter p)
    {
        // Parameters that don't carry a ParameterValue get a placeholder text instead of a
        // formatted value.
        if (p is not Parameter<ParameterValue> pv)
            return "[?] Undefined";
        return printer.DisplayValue(pv);
    }
}
