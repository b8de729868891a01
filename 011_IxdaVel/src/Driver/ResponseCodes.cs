namespace IxdaVel.Driver;

/// <summary>
/// Response codes the driver itself reports for a link; ConnectedRFHandle treats code 19 as a lost
/// connection.
/// </summary>
public enum ResponseCodes : byte
{
    ERROR_LOST_REQUEST = 19,
}
