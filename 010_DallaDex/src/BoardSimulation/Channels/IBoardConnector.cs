/*
 * Requires each board type to supply a static async factory that connects it by channel name and
 * returns a Failable board.
 */
using System.Threading.Tasks;
using DallaDex.BoardSimulation.Channels;

namespace DallaDex.BoardSimulation.Channels
{
    public interface IBoardConnector<TBoard> where TBoard : SimulationBoard, new()
    {
        static abstract Task<NorleRo.Classes.Failable<TBoard>> ConnectBoard(string channelName);
    }
}
