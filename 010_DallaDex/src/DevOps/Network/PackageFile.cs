/*
 * Reads a YAML package description into a PackageFile.Index. The YAML is tokenized into JSON-like
 * nodes, and its objects are sorted into a repository node, releases and files. Each release and
 * file receives a key field from its name. The result is rebuilt as JSON with Files and Releases
 * arrays and then deserialized. The instance members hold repository settings that count as valid
 * only when all three are set.
 */
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Parsers;
using NorleRo.Parsers.Languages.JSON;

namespace DallaDex.DevOps.Network;

public sealed class PackageFile : IFileAnaylzer<PackageFile.Index>
{
    static Lazy<YMLParser> tokenizer = new();

    public class Index : IndexFile
    {
        public _repository repository = default!;

        public class _repository
        {
            public string root = default!;
            public string project = default!;
            public string package = default!;
        }
    }
    public class Repository
    {
        public string? root, project, package;
        public bool IsValid => root != null && project != null && package != null;
    }
    public bool IsValid => repository.IsValid;
    public string index = "";
    public Repository repository = new();
    public static bool TryRead(FilePath file, out Index result)
    {
        var mainNodes = tokenizer.Value.TokenizeObject(file.ReadAllLines()).Fields!;
        var items = mainNodes.SplitOnPredicate(i => i is JSONElement.Object, out _).SelectType<JSONElement.Object>();
        var (releases, files) = flattenFiles(items, out var repoNode);
        // Adds a key equal to the node's name unless a key field already exists, so
        // IndexFileSerializer can later match entries to index members by key; unnamed nodes are
        // left as they are.
        JSONElement.Object addKeyField(JSONElement.Object? item)
        {
            if (item != null) {
                var node = item;
                if (node.Name != "") {
                    if (!node.Fields!.Any(@do => @do.Name == "key"))
                        node.Fields!.Add(JSONElement.DataField.Create("key", node.Name));
                }
            }
            return item!;
        }
        // The repository node is included only when one was found.
        List<JSONElement.Node> fields = repoNode == null ? [] : [repoNode];
        fields.Add(new JSONElement.Array.Objects{
            Name= "Files", Items = files.Select(addKeyField).ToList()});
        fields.Add(new JSONElement.Array.Objects{
            Name ="Releases", Items = releases.Select(addKeyField).ToList()});
        var content = new JSONElement() {
            Root = new JSONElement.Object {
                Name = "PackageFile",
                Fields = fields.ToList()
            }
        };
        return JsonFile.TryDeserialize(content.SerializeToJson(), out result);
    }

    private static (List<JSONElement.Object>, List<JSONElement.Object>) flattenFiles(IEnumerable<JSONElement.Node> items, out JSONElement.Object? repoNode)
    {
        var files = new List<JSONElement.Object>();
        var releases = new List<JSONElement.Object>();
        JSONElement.Object? repo = null;
        // Checks run in order. A node named repository comes first, then any node with an exe
        // field is a release even if it also has a path, then a node with a path is a file. Only
        // nodes matching none of these are searched deeper, so entries nested inside a matched
        // node are not collected.
        void flatten(JSONElement.Object obj)
        {
            if (obj.Name == "repository") {
                // If several repository nodes occur, the last one visited is kept.
                repo = obj;
                return;
            }
            if (obj.Fields.Any(f => f.Name == "exe")) {
                releases.Add(obj);
                return;
            }
            if (obj.Fields.Any(f => f.Name == "path")) {
                files.Add(obj);
                return;
            }
            foreach (var item in obj.Fields)
                if (item is JSONElement.Object node)
                    flatten(node);
        }
        foreach (var item in items)
            if (item is JSONElement.Object iObj)
                flatten(iObj);
        repoNode = repo;
        return (releases, files);
    }
}
