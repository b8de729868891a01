/*
 * Holds one loaded MSBuild project in static state for the analyzers. AnalyzerLibrary.LoadAssembly
 * opens the project at the given path only if none is loaded yet. The loader completable is marked
 * done once the project opens, so HasLoaded can signal the end of loading.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.MSBuild;
using NorleRo.Interfaces;

namespace CodeAnalytics;



public static class AnalyzerLibrary
{
    public static async Task LoadAssembly(string path)
    {
        if (!LoadedAssembly.HasLoaded)
        {
            await LoadedAssembly.Load(path);
        }
    }

    public static ICompletable HasLoaded => LoadedAssembly.loader;
    
}

internal static class LoadedAssembly
{
    internal static Completable loader = new();
    public static MSBuildWorkspace? Workspace { get; private set; }

    public static Project? Project { get; private set; }

    public static bool HasLoaded => Workspace != null && Project != null;

    private class ProjectLoadReporter : IProgress<ProjectLoadProgress>
    {
        public void Report(ProjectLoadProgress value)
        {
            
        }
    }

    public static async Task Load(string path)
    {
        Workspace = MSBuildWorkspace.Create();
        Project = await Workspace.OpenProjectAsync(path, new ProjectLoadReporter());
        // If opening throws, this is never reached and Project stays null, so HasLoaded stays
        // false.
        loader.SetCompleted(true);
    }
}
