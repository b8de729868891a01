/*
 * Composes GitLab REST URLs for projects, packages and package files, and passes them to
 * HTTPClient.RequestJSON to list a project's packages and a package's files. The name-based file
 * listing first fetches the package list, then resolves the name to a numeric id and calls the
 * id-based overload. Package and File are the JSON shapes of those listing responses.
 */
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace DallaDex.DevOps.Network;

/// <summary>
/// Builds GitLab REST URLs and fetches package listings; every URL hangs off the API root below,
/// which the environment variable GITLAB_API_ROOT replaces when it is set.
/// </summary>
public static class GitLabURLs
{
    /// <summary>
    /// Evaluated on every access, so a change to the variable affects URLs built afterwards.
    /// </summary>
    static string root => Environment.GetEnvironmentVariable("GITLAB_API_ROOT") ?? @"https://gitlab.example/api/v4";
    public static string FileByID(int projectID, int packageID, int fileID)
      => $"{root}/projects/{projectID}/packages/{packageID}/package_files/{fileID}";
    /// <summary>
    /// Ends in a slash so FileByName can append the file name; e.g. project 12, package "tool" and
    /// file "index.json" give {root}/projects/12/packages/generic/tool/all/index.json.
    /// </summary>
    public static string PackageRoot(int projectID, string packageName, string version = "all")
      => $"{root}/projects/{projectID}/packages/generic/{packageName}/{version}/";
    public static string ProjectRoot(int projectID)
    => $"{root}/projects/{projectID}/";
    public static string FileByName(int projectID, string packageName, string fileName, string version = "all")
        => PackageRoot(projectID, packageName, version) + fileName;
    public static async Task<Failable<Package[]>> FetchProjectPackages(this HTTPClient self, int projectID)
       => await self.RequestJSON<Package[]>(ProjectRoot(projectID) + "packages");
    public static async Task<Failable<File[]>> FetchPackageFiles(this HTTPClient self, int projectID, int packageID)
      => await self.RequestJSON<File[]>($"{root}/projects/{projectID}/packages/{packageID}/package_files/");
    /// <summary>
    /// Takes the first listed package whose name equals packageName exactly and returns only that
    /// package's files; when no name matches, the result is an exception rather than an empty
    /// array.
    /// </summary>
    public static async Task<Failable<File[]>> FetchPackageFiles(this HTTPClient self, int projectID, string packageName)
    {
        var packagesR = await self.FetchProjectPackages(projectID);
        if (packagesR.Failed) return packagesR.Exception!;
        foreach (var p in packagesR.Value)
            if (p.name == packageName) {
                return await self.FetchPackageFiles(projectID, p.id);
            }

        return new Exception(packageName + " not found");
    }

    /// <summary>
    /// Field names follow the snake_case keys of the package list response.
    /// </summary>
    public class Package : JsonFile
    {
        public Links _links = new();
        public string created_at = default!;
        public int id = default!;
        public string last_downloaded_at = default!;
        public string name = default!;
        public string package_type = default!;
        public string status = default!;
        public string version = default!;

        public class Links
        {
            public string delete_api_path = default!;
            public string web_path = default!;
        }
    }

    public class File : JsonFile
    {
        public string created_at = default!;
        public string file_md5 = default!;
        public string file_name = default!;
        public string file_sha1 = default!;
        public string file_sha256 = default!;
        public int id = default!;
        public int package_id = default!;
        public int size = default!;
    }
}
