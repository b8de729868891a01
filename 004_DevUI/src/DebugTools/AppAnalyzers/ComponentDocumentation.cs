/*
 * Generates two text files that describe a dependency tree. They go into a Documentation folder
 * beside the nearest ancestor directory that holds a .csproj file. WriteDocumentation analyzes the
 * dependency once and passes the same tree to both writers. One writer prints the whole tree with
 * indentation, and the other lists each distinct leaf type with its properties. The folder is
 * created before either file is written.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Types;

using DevUI.Dependencies;
using DevUI.Interfaces;

namespace DevUI.DebugTools.AppAnalyzers;

public class ComponentDocumentation
{
    const string FOLDERNAME = "Documentation";
    public void WriteDocumentation(IComponent component, IDependency dependency)
    {
        DependencyDebugAnalyzer dependencyAnalyzer = new ();
        var dependencyTree = dependencyAnalyzer.Analyze(dependency);
        var documentationFolder = SolutionFolder().Location + "\\" + FOLDERNAME;
        Directory.CreateDirectory(documentationFolder);
        Folder folder = new(documentationFolder);
        writeComponents(folder, dependencyTree, "Components.txt");
        writeDependency(folder, dependencyTree, "DependencyProperties.txt");
    }

    void writeComponents(Folder folder, SimpleNode<DependencyDebugAnalyzer.result> dependencyTree, string fileName)
    {
        string identifierFormatter(DependencyDebugAnalyzer.result value)
        {
            // Takes the last dot-separated segment of the full name, so a nested type such as
            // A.B.Outer+Inner becomes Outer+Inner before the trailing text is trimmed.
            var name = value.Type.FullName.Split(".").Last();
            return name.TrimEnd("dependency").TrimEnd("+");    
        }
        folder.CreateFile(fileName).WriteFile(dependencyTree.PrintTree(identifierFormatter, "   "));
    }

    void writeDependency(Folder folder, SimpleNode<DependencyDebugAnalyzer.result> dependencyTree, string fileName)
    {
        // Leaves that share a simple type name collapse to the first one found, even when they
        // come from different namespaces.
        List<DependencyDebugAnalyzer.result> values = dependencyTree.GetLeaves().DistinctBy(v => v.Type.Name).ToList();
        values.Sort((a, b) =>
        {
            string aname = a.Type.Name;
            string bname = b.Type.Name;
            aname = aname.StartsWith("I") ? aname.Substring(1) : aname;
            bname = bname.StartsWith("I") ? bname.Substring(1) : bname;
            return aname.CompareTo(bname);
        });
        string valueFormatter(DependencyDebugAnalyzer.result value)
        {
            string result = value.Type.Name ?? "";
            // Each property goes on its own tab-indented line as Name : type, and whole blocks are
            // later separated by a blank line.
            result += "\n\t" + string.Join("\n\t", value.Properties.Select(p => p.Name + " : " + p.PropertyType.FriendlyName()));
            return result;
        }
        folder.CreateFile(fileName).WriteFile(string.Join("\n\n", values.Select(valueFormatter)));
    }

    Folder SolutionFolder()
    {
        // The search starts at the parent of the working directory, so a .csproj in the working
        // directory itself is not checked; if no ancestor has one, the working directory is
        // returned.
        Folder current = new Folder(Directory.GetCurrentDirectory());
        while (current.IsValid)
        {
            var parent = current.ParentFolder;
            if (!parent.HasValue) break;

            current = parent.Value;
            var projectFiles = current.Files.Where(f => f.GetExtension() == ".csproj");
            if (projectFiles.Any()) return current;
        }
        return new(Directory.GetCurrentDirectory());
    }
}
