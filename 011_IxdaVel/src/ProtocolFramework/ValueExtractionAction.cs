/*
 * Computing step that applies an extraction function to a response and stores the integer in
 * Value. Any exception from the function becomes a failed result wrapped in a
 * ResponseEvaluationException, and Value keeps its previous value.
 */
using System;

using NorleRo.Classes;
using NorleRo.Interfaces;

namespace IxdaVel.ProtocolFramework;

public class ValueExtractionAction : ComputingProtocolAction, IHasValue<int>
{
    private readonly Func<ByteArray, int> extractValue;

    public int Value { get; private set; }

    public ValueExtractionAction(Func<ByteArray, int> extractValue) => this.extractValue = extractValue;

    public override Failable OnResponse(ByteArray array)
    {
        try
        {
            Value = extractValue(array);
            return true;
        }
        catch (Exception e)
        {
            return new ResponseEvaluationException("Couldn't extract value from respone", e);
        }
    }
}
