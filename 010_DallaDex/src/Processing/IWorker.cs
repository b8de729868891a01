/*
 * A cancelable worker that can also be told to retry its work.
 */
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Tracing;

namespace DallaDex.Processing
{
    public interface IWorker:ICanCancel
    {
        void Retry();
    }
}
