/*
 * Resolves user text to a single DeviceSubsystem. The constructor scans ParameterTable's nested
 * types and keeps those carrying both a Subsystem and a TreeCategory attribute. Each kept type is
 * indexed by subsystem name, category text and a two-digit hex code. Search matches hex codes
 * exactly and names by case-insensitive substring, then returns the single hit or an error
 * message.
 */
using LanmeDex.Parameters;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Types;

namespace LanmeDex.Types;

public class ParameterSubsystemSearch
{
    List<(string text, DeviceSubsystem subsystem)> nameMatch = new();
    List<(string text, DeviceSubsystem subsystem)> hexMatch = new();
    public ParameterSubsystemSearch()
    {
        var nested = typeof(ParameterTable).GetNestedTypes();
        var Hits = nested
            .SelectValues(type =>
            {
                if (!type.TryGetAttribute<SubsystemAttribute>(out var system))
                    return new Optional<(DeviceSubsystem subsystem, string Category)>();
                if (!type.TryGetAttribute<TreeCategoryAttribute>(out var name))
                    return new Optional<(DeviceSubsystem subsystem, string Category)>();
                return new Optional<(DeviceSubsystem subsystem, string Category)>((system.subsystem, name.Category));
            });

        Hits.ForEach(item =>
        {
            nameMatch.Add(($"{item.subsystem}", item.subsystem));
            nameMatch.Add((item.Category ?? "", item.subsystem));
            // Example: a subsystem whose value is 10 is stored as "0A".
            hexMatch.Add(($"{(int)item.subsystem:X2}", item.subsystem));
        });
    }


    IEnumerable<DeviceSubsystem> search(string text)
    {
        // A leading 0x is stripped. Hex matching is exact against the uppercase X2 form, so 0x0a
        // gets no hex hit.
        if (text.StartsWith("0x"))
        {
            text = text[2..];
            if (text == "")
                return Enumerable.Empty<DeviceSubsystem>();
        }
        var hexHits = hexMatch
            .Where(p => p.text == text)
            .Select(p => p.subsystem);

        var nameHits = nameMatch
            .Where(p => p.text.Contains(text, StringComparison.CurrentCultureIgnoreCase))
            .Select(p => p.subsystem);

        // Distinct keeps one entry per subsystem when hex and name both match it.
        return hexHits.Concat(nameHits).Distinct();
    }
    public Validation<DeviceSubsystem> Search(string text)
    {
        if (text == "")
            return "No Input";
        var found = search(text);
        if (found.Empty())
            return "No Subsystem found";
        if (found.Count() == 1)
            return found.First();
        return $"Ambivalent input {text} : {string.Join(",",found)}";
    }
}
