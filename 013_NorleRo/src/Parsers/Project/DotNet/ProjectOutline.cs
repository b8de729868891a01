/*
 * Maps each .sln solution to the .csproj projects found beneath its folder, then reads every
 * solution file and records the listed projects that belong to a different solution. Parsing runs
 * in two passes because a reference can point at a solution found later in the folder walk.
 * SolutionFileParser pulls name and path pairs from the Project lines of a solution file, and
 * Print renders the tree with relative paths.
 */
using System.Collections.Generic;
using System.Diagnostics;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace NorleRo.Parsers.Project.DotNet;

public sealed class ProjectOutline
{
    [DebuggerDisplay("{Name}")]
    public class Item : Named
    {

    }

    public class Project : Item
    {
        public FilePath EntryPoint;
        public Folder Location;

    }
    public class Solution : Project
    {
        /// <summary>
        /// Holds every .csproj anywhere under the solution's folder, so a project inside a nested
        /// solution's folder appears in the outer solution too.
        /// </summary>
        public List<Project> Projects = [];
        public List<Project> ProjectReferences = [];
    }

    public Folder Root;       // project root
    public List<Solution> Solutions = []; // solutions & .csproj files

    public static ProjectOutline Parse(Folder folder)
    {
        // Keeps one entry per project name, pairing the project with the solution it was found
        // under; .sln references are resolved by these names.
        var projectsByName = new Dictionary<string, (Solution, Project)>();

        var result = new ProjectOutline
        {
            Root = folder
        };

        var solutions = folder.IterateFilesRecursivlyWithExtension(".sln");
        foreach (var sln in solutions)
        {

            var solution = new Solution
            {
                EntryPoint = sln,
                Name = sln.FileName(),
                Location = sln.GetParentDirectory()
            };

            var projects = solution.Location.IterateFilesRecursivlyWithExtension(".csproj");
            foreach (var csProj in projects)
            {
                var newProject = new Project
                {
                    EntryPoint = csProj,
                    Name = csProj.FileName(),
                    Location = csProj.GetParentDirectory()
                };

                projectsByName.AddOrUpdate(newProject.Name, (solution, newProject));

                solution.Projects.Add(newProject);
            }


            result.Solutions.Add(solution);
        }

        foreach (var solution in result.Solutions)
        {
            if (slnParser.TryOpen(solution.EntryPoint, out var refs))
            {
                foreach (var relRef in refs)
                {
                    // A reference is kept only when its name is known and its home solution
                    // differs. The solution's own projects and unknown names are skipped.
                    if (projectsByName.TryGetValue(relRef.Name, out var referal)
                        && referal.Item1.Name != solution.Name)
                        solution.ProjectReferences.Add(referal.Item2);
                }
            }
        }

        return result;
    }


    static readonly SolutionFileParser slnParser = new();

    public string Print()
    {
        // Solutions are labeled relative to Root and their projects relative to the solution
        // folder. Each solution yields one tree, and the trees are joined by newlines.
        var pretty = new TreePrinter().Create<Solution, Project>(
            s => $"{s.Name} ({Root.MakeRelative(s.Location)})",
            s => s.Projects,
            (solution, p) => $"{p.Name} ({solution.Location.MakeRelative(p.Location)})");

        return string.Join("\n", Solutions.Select(pretty));
    }
}

public sealed class SolutionFileParser : FileConsumer<SolutionFileParser.Item[]>
{
    public class Item : Named
    {
        public string RefLink;
    }
    protected override bool TryConsume(
        ITextEnumerator input,
        out Item[] match)
    {
        List<Item> result = [];

        while (input.Any())
        {
            // Project("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}") =
            // "Foo", "Foo\Foo.csproj",
            // "{BA0FA6D0-AC75-4EFA-BCFD-5902C29EB3CB}"

            // just care about line[0] = "foo", line[1] = "./foo.csproj"

            if (input.CurrentLine.StartsWith("Project")
                && input.TrySplitAssignment("=", out var _, out var val))
            {
                // Quotes become spaces and pieces are trimmed, so the line in the comment above
                // yields a name, a project path and an identifier. Lines with any other piece
                // count are ignored.
                var values = val.Replace('"', ' ').Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                if (values.Length == 3)
                {
                    result.Add(new Item
                    {
                        Name = values[0],
                        RefLink = values[1],
                    });
                }
            }

            input = input.ConsumeLine();
        }

        // Succeeds even when the input has no Project lines.
        match = [.. result];
        return true;
    }
}
