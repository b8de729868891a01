using FrontEnd.Razor.WinForms.Classes;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace FrontEndApps.Tests.FrontEndRazorWinForms;

public class HostPageTests
{
    [Fact]
    public void HostPageProvider_finds_the_host_page_shipped_beside_the_program()
    {
        // The test's output folder (the working directory) holds 008's page as the publish lays it: wwwroot/index.html.
        // The provider joins paths with '\' (a Windows program): elsewhere the page is put where that path points.
        FilePath shipped = Folder.Current.CreatePath("wwwroot/index.html");
        if (!OperatingSystem.IsWindows())
            File.Copy(Path.Combine("wwwroot", "index.html"), shipped, true);

        Assert.True(new HostPageProvider { CompressedHostName = "AppBundle.zip" }.GetHostPage().IsSuccess(out FilePath page));
        Assert.Equal(shipped.Path, page.Path);
        // HostControl mounts AppHost on "#app"; blazor.webview.js connects the page to the program.
        var html = File.ReadAllText(page);
        Assert.Contains("<div id=\"app\">", html);
        Assert.Contains("src=\"_framework/blazor.webview.js\"", html);
    }
}
