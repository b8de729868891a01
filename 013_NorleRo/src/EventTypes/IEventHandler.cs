/*
 * Declares one operation for clearing event subscribers from an implementer.
 */
namespace NorleRo.EventTypes;
public interface IEventHandler
{
    void ClearAllEventSubscribers();
}
