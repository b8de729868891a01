/*
 * Enumerates four kinds of data error, from invalid data to CRC failures.
 */
namespace IxdaVel.Communication.ErrorHandling
{
    public enum DataErrorCode
    {
        InvalidData,
        noResponse,
        HeaderEcho,
        CRCError,
        
    }
}
