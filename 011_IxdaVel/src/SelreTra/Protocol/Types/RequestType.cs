/*
 * Names three request kinds: schedule, data and config.
 */
namespace SelreTra.Protocol.Types
{
    public enum RequestType
    {
        Schedule,
        Data,
        Config,
    }
}
