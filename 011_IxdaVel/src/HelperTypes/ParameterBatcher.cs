/*
 * Splits encoded parameters into packets of at most PacketSize bytes without cutting a parameter
 * apart; each parameter's size comes from its own third byte.
 */
using System.Collections.Generic;
using System.Linq;

namespace IxdaVel.HelperTypes;
using NorleRo.Classes;

public static class ParameterBatcher
{
    const int ValueLengthIndex = 2;

    static int ParameterLength(this byte[] list)
    {
        return (list.Length > ValueLengthIndex) ? (int) list[ValueLengthIndex] : 0;
    }

    public static List<byte[]> Batch(byte[] list, int PacketSize)
    {
        var working = (byte[]) list.Clone();
        var batches = new List<ByteList>();
        var curr = new ByteList();

        while (working.Length != 0)
        {
            // assert header length.
            // 2 Byte | Identifier 1 Byte | VALUE_LENGTH 1 Byte | VALUE <- Get this, and append
            int take = 1 + 2 + ParameterLength(working);
            var selected = working.Take(take);

            // With PacketSize 10 and parameters of 5, 5 and 4 bytes, this yields packets of 10 and
            // 4 bytes.
            if (curr.Count + take > PacketSize) // Will amount fit the package size?
            {
                batches.Add(curr);
                curr = new ByteList();
            }

            curr.AddRange(selected);

            // Remove parameter
            working = working.Skip(take).ToArray();
        }

        // Flush Current
        if (curr.Count > 0)
            batches.Add(curr);

        return batches.Select(o => o.ToArray()).ToList();
    }
}
