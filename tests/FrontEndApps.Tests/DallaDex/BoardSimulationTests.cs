using CoreLib.Networking;
using DallaDex.BoardSimulation.Channels;
using NorleRo.Interfaces;

namespace FrontEndApps.Tests.DallaDex;

public class BoardSimulationTests
{
    // A board connects to the simulation app's pipe and is alive only when the app echoes the
    // Alive header: one trailing byte after the frame is dropped by the board's transport, a
    // longer frame is kept whole and no longer matches.
    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public async Task BoardIsAliveOnlyWhenTheSimulatorEchoesItsHeader(int trailingBytes, bool alive)
    {
        var name = "board-" + Guid.NewGuid().ToString("N");
        var simulatorSide = ProcessPipe.Open(name, TimeSpan.FromSeconds(5));

        var board = await SimulationBoard.Vertex.ConnectBoard(name);
        Assert.True(board.Success);
        var simulator = (await simulatorSide.AwaitValue()).Value;

        var check = board.Value.Control.Alive();
        var header = Convert.FromBase64String(await simulator.ReceiveText(5000));
        await simulator.Send(Convert.ToBase64String(header.Concat(new byte[trailingBytes]).ToArray()), 5000);

        Assert.Equal(alive, await check);
        board.Value.Dispose();
        simulator.Dispose();
    }
}
