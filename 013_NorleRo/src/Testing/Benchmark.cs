/*
 * Times one synchronous run of an action with a Stopwatch and returns the elapsed time.
 */
using System;
using System.Diagnostics;

namespace NorleRo.Testing;

public static class Benchmark
{
    public static TimeSpan Messure(Action a)
    {
        var watch = new Stopwatch();
        watch.Start();
        a();
        watch.Stop();
        return watch.Elapsed;
    }
}
