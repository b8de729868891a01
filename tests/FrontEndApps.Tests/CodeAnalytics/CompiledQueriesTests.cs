/*
 * Checks the cached "AppQueries" lambdas, which must keep each definition's section as ParentClass
 * and its expression text unescaped, and a bare extractor run, which must report failure through
 * its result.
 */
using CodeAnalytics.Analyzers;
using CodeAnalytics.Models.Computed;

namespace FrontEndApps.Tests.CodeAnalytics;

public class CompiledQueriesTests
{
    [Fact]
    public void CachedAppQueriesReadBackWithTheirSectionsAndUnescapedExpressions()
    {
        Assert.True(LambdaExtractorResults.IsCached("AppQueries", out var lambdas));

        var firmwareOK = Assert.Single(lambdas, l => l.Name == "FirmwareOK");
        Assert.Equal("firmware", firmwareOK.ParentClass);
        Assert.Equal("AutoDownload || (hasFile && !invalidFile)", firmwareOK.Value);

        // One name in two sections stays two definitions, told apart by ParentClass.
        Assert.Equal(["main", "update"], lambdas.Where(l => l.Name == "IsUpdating").Select(l => l.ParentClass));
    }

    [Fact]
    public async Task ExtractingWithoutALoadedProjectFailsInsteadOfThrowing()
    {
        // The call is awaited directly, so an exception would fail the test before the Failed
        // check is reached.
        var result = await new LambdaExtractor().GetPropertyLambdas("AppQueries");

        Assert.True(result.Failed);
    }
}
