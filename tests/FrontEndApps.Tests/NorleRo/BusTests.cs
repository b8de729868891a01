using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace FrontEndApps.Tests.NorleRo;

public class BusTests
{
    // Views read a bus through a participant (009's folder filter, IBusLogic's exclusive selections):
    // it must hand over the value the bus holds when subscribing, then every later Set; a bus that
    // holds nothing yet (the display bus at start) hands over nothing until it is set.
    [Fact]
    public void ParticipantGetsTheCurrentValueOnSubscribingThenEachLaterSet()
    {
        var selection = new Bus<Selection>(new Selection());
        var heard = new List<int>();
        using var sub = selection.Participate(IOwner.Empty, "Folder Filter").Subscribe(s => heard.Add(s.Count));
        selection.Set(this, new Selection(3, 4));
        Assert.Equal(new[] { 0, 2 }, heard);

        var display = new Bus<string>();
        var shown = new List<string>();
        using var show = display.Participate(IOwner.Empty, "Switch Display Context").Subscribe(shown.Add);
        display.Set(this, "Keyfiles");
        Assert.Equal(new[] { "Keyfiles" }, shown);
    }
}
