/*
 * Declares small contracts: an argument-to-completable-result delegate, interface-receiving
 * consumers, decorators exposing what they wrap, ID-generator holders and optional consumer
 * providers.
 */
using NorleRo.Threading;

namespace NorleRo.Interfaces;

public delegate ICompletableResult<TReturn> Mission<TArg, TReturn>(TArg argument);
public interface IConsumer<TInterface> : IConsumer
{
    void SetInterface(TInterface arg);
}
public interface IDecorator<TDecorated> : IDecorated
{
    TDecorated Underlying { get; }
}
public interface IObjectCreator
{
    IDGenerator IDGen { get; set; }
}
public interface IProvideConsumer
{
    IConsumer? ConsumerObject { get; }
}
