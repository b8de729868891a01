/*
 * Empty marker interface extended by each capability-specific protocol set.
 */
namespace IxdaVel.Communication
{
    public interface IHasProtocols
    {

    }
}
