/*
 * Supplies the IInvocationContext that a provider offers.
 */
namespace DevUI.InvocationService
{
    public interface IInvocationProvider
    {
        public IInvocationContext InvocationContext { get; }
    }

}
