/*
 * Each record, including Empty, takes the next ID from one static generator that all records
 * share.
 */
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DallaDex.Invocations;

public record EventMessage : IHasID
{
    private static IDGenerator _idGenerator = new IDGenerator(14483456);

    public int ID { get; }

    public EventMessage()
    {
        ID = _idGenerator.Next;
    }

    public record Empty() : EventMessage();
}
