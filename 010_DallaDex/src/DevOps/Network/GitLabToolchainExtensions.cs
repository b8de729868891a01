/*
 * Loads a package's index.json from the GitLab generic package registry and returns it as the
 * requested index type. When the parsed index is not already of that type, it is mapped onto that
 * type.
 */
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Extensions;

namespace DallaDex.DevOps.Network;

public static class GitLabToolchainExtensions
{
    const string INDEX_FILE = "index.json";
    static System.Lazy<IndexFileSerializer> serializer = new System.Lazy<IndexFileSerializer>(new IndexFileSerializer());

    public static async Task<Failable<TIndexFile>> GetIndex<TIndexFile>(this HTTPClient self, int projectID, string packageName)
        where TIndexFile : IndexFile, new()
    {
        var request = await self.RequestJSON<IndexFile>(GitLabURLs.FileByName(projectID, packageName, INDEX_FILE));
        if (request.Failed)
            return request.Exception!;
        else {
            if (request.Value is TIndexFile index)
                return index;
        }

        // Reached when TIndexFile is a subclass: the serializer copies the lists and fills the
        // subclass's file members by key.
        return serializer.Value.Deserialize<TIndexFile>(request.Value!);
    }
}
