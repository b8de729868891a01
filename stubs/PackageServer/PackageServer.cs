// Stand-in for the package server (a GitLab package registry, REST API v4) that 010's GitLabURLs,
// GitPackageManager and SoftwareUpdateClient and 008's FirmwarePackageProvider read: a small working
// replacement answering only their GET requests (a project's package list, a package's file list,
// a generic package file by name and version, index.json being one such file) from a folder on disk
// laid out <folder>/<package name>/<version>/<file> (the programs ask for version "all"). Every
// project ID reads the same folder and tokens are not checked. It listens on 127.0.0.1 only:
//   dotnet run --project stubs/PackageServer -- <folder> [port]    (port 5080 when none is given)
// and the programs reach it with GITLAB_API_ROOT=http://127.0.0.1:<port>/api/v4.
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace PackageServer;

public static class Server
{
    public static Task Main(string[] args)
        => Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 5080).WaitForShutdownAsync();

    /// <summary>
    /// Starts serving folder on 127.0.0.1:port; disposing the returned application stops it.
    /// </summary>
    public static WebApplication Start(string folder, int port)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        var root = Path.GetFullPath(folder);

        // One package per <package>/<version> folder, numbered from 1 in name order.
        Package[] packages() => Directory.GetDirectories(root).Order()
            .SelectMany(name => Directory.GetDirectories(name).Order().Select(version => (name, version)))
            .Select((p, i) => new Package(i + 1, Path.GetFileName(p.name), Path.GetFileName(p.version), p.version))
            .ToArray();

        app.MapGet("/api/v4/projects/{project}/packages", (string project) => packages().Select(p => new
        {
            _links = new { delete_api_path = $"/api/v4/projects/{project}/packages/{p.Id}", web_path = $"/packages/{p.Id}" },
            created_at = Directory.GetCreationTimeUtc(p.Folder).ToString("o"),
            id = p.Id,
            last_downloaded_at = (string?)null,
            name = p.Name,
            package_type = "generic",
            status = "default",
            version = p.Version,
        }));

        app.MapGet("/api/v4/projects/{project}/packages/{id:int}/package_files", (int id) =>
            packages().FirstOrDefault(p => p.Id == id) is { } package
                ? Results.Ok(Directory.GetFiles(package.Folder).Order().Select((path, i) => fileEntry(path, i + 1, id)))
                : Results.NotFound());

        app.MapGet("/api/v4/projects/{project}/packages/generic/{name}/{version}/{**file}", (string name, string version, string file) =>
        {
            var path = Path.GetFullPath(Path.Combine(root, name, version, file));
            return path.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(path)
                ? Results.File(path, "application/octet-stream")
                : Results.NotFound();
        });

        app.Start();
        return app;
    }

    record Package(int Id, string Name, string Version, string Folder);

    static object fileEntry(string path, int id, int packageID)
    {
        var bytes = File.ReadAllBytes(path);
        return new
        {
            created_at = File.GetCreationTimeUtc(path).ToString("o"),
            file_md5 = Convert.ToHexStringLower(MD5.HashData(bytes)),
            file_name = Path.GetFileName(path),
            file_sha1 = Convert.ToHexStringLower(SHA1.HashData(bytes)),
            file_sha256 = Convert.ToHexStringLower(SHA256.HashData(bytes)),
            id,
            package_id = packageID,
            size = bytes.Length,
        };
    }
}
