/*
 * Converts a relative request token into an absolute DataRequestToken, given the total page count.
 */
using DallaDex.FileSystem;
using IxdaVel.Types;
using LanmeDex;
using NorleRo;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Data
{
    public interface IRelativeRequestToken
    {

        DataRequestToken ToAbsolute(int TotalPages);
    }
}
