using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace NorleRo.Threading;

public interface ICancelTokenSource : ICancelRequest, ICancelation, ICanCancel, ITokenSource 
{
    /// <summary>
    /// Hides the concrete CancelTokenSource; name is passed through.
    /// </summary>
    public static ICancelTokenSource Create(string name) => new CancelTokenSource(name);

    /// <summary>
    /// Stands in where no process has handed its source yet; each read gives a new source that
    /// nothing has canceled.
    /// </summary>
    public static ICancelTokenSource Empty => new CancelTokenSource(nameof(Empty));
}
