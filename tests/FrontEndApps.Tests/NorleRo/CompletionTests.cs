/*
 * Checks that a completion result runs only the handler for its outcome, and that a result lock
 * counting finished tasks completes when every task reports success, or at the first failure.
 */
using NorleRo.Interfaces;

namespace FrontEndApps.Tests.NorleRo;

public class CompletionTests
{
    [Fact]
    public void ResultRunsOnlyTheHandlersOfItsOutcome()
    {
        var ran = new List<string>();
        CompletionResult.Return(false).OnSuccess(() => ran.Add("success")).OnFailure(() => ran.Add("failure"));
        CompletionResult.Return(true).OnSuccess(() => ran.Add("success")).OnFailure(() => ran.Add("failure"));

        Assert.Equal(new[] { "failure", "success" }, ran);
    }

    [Fact]
    public void ResultLockCompletesAfterAllTasksOrAtTheFirstFailure()
    {
        var all = new CompletableResultLock(2, out var finishAll);
        finishAll(true);
        Assert.False(all.HasCompleted);
        finishAll(true);
        Assert.True(all.HasCompleted);
        Assert.True(all.Success);

        var ranSuccess = false;
        var broken = new CompletableResultLock(3, out var finishBroken);
        broken.OnSuccess(() => ranSuccess = true);
        // One false report out of three completes the lock at once, so the success handler
        // registered before it never runs.
        finishBroken(false);
        Assert.True(broken.HasCompleted);
        Assert.False(broken.Success);
        Assert.False(ranSuccess);
    }
}
