/*
 * Read-only cancellation flag; None is one shared instance whose flag is false.
 */
namespace NorleRo.Threading
{
    public interface ICancelRequest
    {
        bool CancelationRequested { get; }
        public static ICancelRequest None { get; } = new _static(false);
        private record _static(bool CancelationRequested) : ICancelRequest;
    }
}
