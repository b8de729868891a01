using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoMendTestsE
{
    // The reception test (010's DiagnosticDataAccess.OpenCommPort) hands out a report stream that owns
    // the byte stream, which owns the open port handle: disposing the report stream must close the
    // port and detach the report's readers, or the port stays open and cannot be opened again.
    [Fact]
    public void DisposingAStreamReleasesWhatItOwnsAndDetachesItsReaders()
    {
        var portClosed = false;
        var bytes = IStream<byte>.Create(out var receive);
        bytes.AddDisposable(Disposables.Do(() => portClosed = true));

        var report = new Stream<int>();
        report.AddDisposables(bytes.Subscribe(b => report.OnNext(b)), bytes);
        var shown = new List<int>();
        report.Subscribe(shown.Add);

        receive(1);
        report.Dispose();
        receive(2);

        Assert.True(portClosed);
        Assert.Equal(new[] { 1 }, shown);
    }
}
