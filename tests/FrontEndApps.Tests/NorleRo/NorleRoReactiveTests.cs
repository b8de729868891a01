/*
 * Covers the reactive building blocks: buses that skip repeats and the poster's own values, a pair
 * of selection buses kept mutually exclusive, composite cancellation, a timed async run, a
 * debouncer, disposal chains on streams, internal ChainSubject operators created by reflection, a
 * change list refiltered from its own items, and an emitter that keeps the last value.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Processing;
using NorleRo.Reactive;
using NorleRo.Reactive.Future;
using NorleRo.Threading;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoReactiveTests
{
    [Fact]
    public void ExclusiveSelectionBusesClearTheOtherSideThroughTheirChannels()
    {
        var first = new Bus<Selection>(Selection.Empty);
        var second = new Bus<Selection>(Selection.Empty);
        // Disposing sync at the end of the test unlinks the two buses again.
        using var sync = first.SynchronizeExclusiveOr(second, IOwner.Empty);

        second.Set(this, new Selection(7));
        // Setting first while second holds 7 clears second, so only one side holds a selection at
        // a time.
        first.Set(this, new Selection(3));
        Assert.Equal(new[] { 3 }, first.Value);
        Assert.Empty(second.Value);

        second.Set(this, new Selection(9));
        Assert.Empty(first.Value);
        Assert.Equal(new[] { 9 }, second.Value);
    }

    [Fact]
    public void BusSubscriberDoesNotHearItsOwnPostsAndEqualValuesAreNotRepublished()
    {
        var bus = new Bus<int>(0);
        var self = new object();
        var heard = new List<int>();
        // Subscribing with self as owner means values Set with self are not delivered to this
        // subscriber.
        using var sub = bus.Subscribe(self, heard.Add);

        bus.Set(self, 1);
        bus.Set(this, 2);
        bus.Set(this, 2);

        // The current value arrives on subscribing; the own post and the repeat do not.
        Assert.Equal(new[] { 0, 2 }, heard);
    }

    [Fact]
    public void CompositeCancelSourceCancelsEveryMemberAndReportsAnyMembersCancel()
    {
        var a = new CancelTokenSource("a");
        var b = new CancelTokenSource("b");
        var composite = new CancelTokenSourceComposite();
        composite.Add(a);
        // AddCancelation hands back an unlink action; calling it detaches b so its cancel no
        // longer counts for the composite.
        composite.AddCancelation(b, out var unlinkB);

        b.Cancel();
        Assert.True(composite.IsCanceled);
        unlinkB();
        Assert.False(composite.CancelationRequested);

        // Cancelling the composite must reach member a, both through its own flag and through its
        // Token.
        composite.Cancel();
        Assert.True(a.CancelationRequested);
        Assert.True(a.Token.IsCancellationRequested);
    }

    [Fact]
    public void TimeoutRunReportsACallThatFailsBeforeTheTimeout()
    {
        // The call fails at once, well before the 5 s limit, so the result must carry the
        // IOException rather than a timeout.
        var result = Timeouts.RunAsyncPattern(TimeSpan.FromSeconds(5), _ => Task.FromException(new IOException("pipe broken"))).Result;

        Assert.True(result.Failed);
        Assert.IsType<IOException>(result.Exception);
    }

    [Fact]
    public void DelayedDebouncerRunsOnceAfterTheLastSignalOfABurst()
    {
        var runs = 0;
        var done = new ManualResetEventSlim();
        // With a 300 ms delay, five signals 10 ms apart form one burst and are expected to produce
        // a single run about 300 ms after the last.
        var debouncer = new DelayedActionDebouncer(300, () => { Interlocked.Increment(ref runs); done.Set(); });

        for (int i = 0; i < 5; i++)
        {
            debouncer.Signal();
            Thread.Sleep(10);
        }

        Assert.True(done.Wait(3000));
        // Waiting past another full delay checks that no second run follows.
        Thread.Sleep(400);
        Assert.Equal(1, runs);
    }

    // The reception test (010's DiagnosticDataAccess.OpenCommPort) hands out a report stream that owns
    // the byte stream, which owns the open port handle: disposing the report stream must close the
    // port and detach the report's readers, or the port stays open and cannot be opened again.
    [Fact]
    public void DisposingAStreamReleasesWhatItOwnsAndDetachesItsReaders()
    {
        var portClosed = false;
        var bytes = IStream<byte>.Create(out var receive);
        // portClosed turns true only when the byte stream disposes what it owns.
        bytes.AddDisposable(Disposables.Do(() => portClosed = true));

        var report = new Stream<int>();
        // The report owns both its subscription to the byte stream and the byte stream itself, so
        // disposing the report reaches portClosed.
        report.AddDisposables(bytes.Subscribe(b => report.OnNext(b)), bytes);
        var shown = new List<int>();
        report.Subscribe(shown.Add);

        receive(1);
        report.Dispose();
        // Data sent after disposal must not reach the report's readers, so shown keeps only 1.
        receive(2);

        Assert.True(portClosed);
        Assert.Equal(new[] { 1 }, shown);
    }

    // ChainSubject's operators are internal and nothing in the parts builds them yet, so they are
    // reached by name.
    static IObservable<TResult> ChainOperator<TResult>(string name, Type[] types, params object[] arguments)
        => (IObservable<TResult>)Activator.CreateInstance(typeof(ChainSubject<>).Assembly
            .GetType($"NorleRo.Reactive.Future.ChainSubject+{name}`{types.Length}")!.MakeGenericType(types), arguments)!;

    [Fact]
    public void ChainSelectOverASourceThatRepliesOnSubscribingMapsItsValues()
    {
        var source = new System.Reactive.Subjects.BehaviorSubject<int>(1);
        // Only the value sent after subscribing, mapped to #2, is expected in seen.
        var select = ChainOperator<string>("Select", [typeof(int), typeof(string)], source, (Func<int, string>)(v => $"#{v}"));
        var seen = new List<string>();
        select.Subscribe(seen.Add);

        source.OnNext(2);
        Assert.Equal(new[] { "#2" }, seen);
    }

    [Fact]
    public void ChainWhereAndDoPassOnTheValuesOfTheirSource()
    {
        var source = new System.Reactive.Subjects.Subject<int>();
        var done = new List<int>();
        var where = ChainOperator<int>("Where", [typeof(int)], source, (Predicate<int>)(v => v > 1));
        var doing = ChainOperator<int>("Do", [typeof(int)], source, (Action<int>)done.Add);
        var passed = new List<int>();
        where.Subscribe(passed.Add);
        // Both operators observe the same source: Where passes only 2, Do records and passes 1 and
        // 2, giving 1, 2, 2 in passed.
        doing.Subscribe(passed.Add);

        source.OnNext(1);
        source.OnNext(2);
        Assert.Equal(new[] { 1, 2 }, done);
        Assert.Equal(new[] { 1, 2, 2 }, passed);
    }

    [Fact]
    public void ChangeListKeepsTheItemsOfASequenceFilteredFromItsOwnContents()
    {
        var list = new EntryChangeList<string>();
        list.Add(new Entry<string>(1, "keep", "a"));
        list.Add(new Entry<string>(2, "drop", "b"));

        // Where is lazy, so this source reads list.Value while UpdateSource runs; only ID 1 must
        // remain.
        list.UpdateSource(list.Value.Where(e => e.ID == 1));

        Assert.Equal(new[] { 1 }, list.Value.Select(e => e.ID));
    }

    [Fact]
    public void UnsaveEmitterKeepsTheCurrentValueOfAStreamThatRepliesOnSubscribing()
    {
        var source = new System.Reactive.Subjects.BehaviorSubject<int>(5);
        // The starting 0 is replaced by 5, the value the BehaviorSubject gives on subscribing, and
        // a subscriber sees 5 once.
        using var emitter = new UnsaveEmitterSubject<int>(0, source);
        var seen = new List<int>();
        emitter.Subscribe(seen.Add);

        Assert.Equal(5, emitter.LastElement);
        Assert.Equal(new[] { 5 }, seen);
    }
}
