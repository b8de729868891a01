/*
 * Publishes a package to a git-hosted package store by keeping a remote index.json in step with
 * uploaded files. UploadRelease fetches the current index, or starts a new "v1" index when the
 * server answers 404. It uploads the release zip only when its version is newer than the index's
 * current one, then merges any additional files by key and version. Finally it deletes and
 * re-uploads index.json. The index is written only if the release upload, when one happens,
 * succeeded, so a failed zip upload leaves the remote index untouched.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Serilog;
using DallaDex.DevOps.Network;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Types;

namespace DallaDex.AppInstaller.GitPackages;

public class GitPackageUploader : GitPackages, IPackageUpload
{
	/// <summary>
	/// Runs the two steps in order and stops at the first failure, returning its exception; files
	/// are only sent after the current release step succeeded.
	/// </summary>
	public async Task<Failable> Upload(string packageName, IndexFile indexFile)
	{
		Failable releaseResult = await Upload(packageName, indexFile.CurrentVersion);
		if(!releaseResult.Success)
			return releaseResult.Exception;
		Failable filesResult = await Upload(packageName, indexFile.Files.ToArray());
		if(!filesResult.Success)
			return filesResult.Exception;

		return true;
	}

	private async Task<Failable<IndexFile>> downloadIndexFile(string packageName)
	{
		var content = await GetClient(packageName).ReadIndexFile(packageName);
		// A missing index (HTTP 404) is treated as an empty new index with index set to "v1", so a
		// first publish can proceed; any other read failure is returned to the caller.
		var value = content.Success ? content.Value : new IndexFile { index = "v1" };

		if(content.Failed)
			if(content.Exception is NetworkException { ErrorCode: HttpStatusCode.NotFound } )
				return value;
			else return content.Exception;

		return value;
	}

	/// <summary>
	/// Builds "&lt;exe name without .exe&gt;_V&lt;Major&gt;_&lt;Minor&gt;_&lt;Bug&gt;.zip"; for
	/// example, version 1.2.3 gives a name ending in "_V1_2_3.zip".
	/// </summary>
	private string gitFileName(IndexFile.Release release)
	{
		var version = VersionNumber.Parse(release.version);
		return $"{release.exe.TrimEnd(".exe")}_V{version.Major}_{version.Minor}_{version.Bug}.zip";
	}
	
	public async Task<Failable> UploadRelease(string packageName, IndexFile.Release release, IndexFile.File[] AdditionalFiles = null)
	{
		var value = await downloadIndexFile(packageName);
		if(value.Failed)
			return value.Exception;

		var file = value.Value;

		var client = GetClient(packageName);
		// Only a missing current version or a strictly higher one triggers a zip upload; an equal
		// or older release skips it but still merges extra files and rewrites the index.
		if(file.CurrentVersion is null || VersionNumber.Parse(file.CurrentVersion.version) < VersionNumber.Parse(release.version))
		{
			// release.path holds the local source here; it is kept in folder because the next step
			// overwrites release.path with the remote file name.
			var folder = (FilePath)release.path;
			if(!folder.IsValid)
				return new Exception($"Release {folder} not found");

			// The index object is changed before the upload, but an upload failure returns before
			// uploadIndexFile runs, so the changed index is never written.
			release.path = gitFileName(release);
			file.CurrentVersion = release;
			file.Releases.Add(release);

			Failable result = await client.UploadFile(client.FileUrl(release.path), folder);
			if(!result.Success)
				return result.Exception;
		}

		if(AdditionalFiles is not null && AdditionalFiles.Length > 0)
			await uploadFiles(client, AdditionalFiles, file);

		return await uploadIndexFile(packageName, client, file);
	}

	/// <summary>
	/// Merges by key: unknown keys are uploaded and added, and known keys are replaced only when
	/// the new version is strictly higher. Entries with invalid local paths are skipped, and failed
	/// uploads keep the old entry. ToDictionary throws on duplicate keys in either list.
	/// </summary>
	private async Task<Failable> uploadFiles(Client client, IndexFile.File[] additionalFiles, IndexFile file)
	{
		var availableFiles = additionalFiles.ToDictionary(f => f.key, f => f);
		var current = file.Files.ToDictionary(f => f.key, f => f);
		foreach(var fileToInsert in availableFiles)
			if(current.TryGetValue(fileToInsert.Key, out var currentValue))
			{
				if(VersionNumber.Parse(currentValue.version) < VersionNumber.Parse(fileToInsert.Value.version))
				{
					var path = (FilePath)fileToInsert.Value.path;
					if(!path.IsValid)
						continue;

					var gitName = path.FileName(true);
					if(await client.UploadFile(client.FileUrl(gitName), path))
					{
						// The entry's path is switched from the local path to the remote name only
						// after a successful upload, so the index never points at a file that was
						// not sent.
						fileToInsert.Value.path = gitName;
						current.AddOrUpdate(fileToInsert.Key, fileToInsert.Value);
					}
				}
			}
			else
			{
				var path = (FilePath)fileToInsert.Value.path;
				if(!path.IsValid)
					continue;

				var gitName = path.FileName(true);
				if(await client.UploadFile(client.FileUrl(gitName), path))
				{
					fileToInsert.Value.path = gitName;
					current.AddOrUpdate(fileToInsert.Key, fileToInsert.Value);
				}
			}
		// Replaces the index's file list with the merged set.
		file.Files = current.Values.ToList();

		return true;
	}


	private async Task<Failable> uploadIndexFile(string packageName, Client client, IndexFile file)
	{
		var apiClient = GetAPIClient(packageName);
		if(apiClient.Failed)
			return apiClient.Exception;

		// The delete result is not checked, so a first publish with no existing index still goes
		// on to upload.
		Failable removing = await apiClient.Value.DeleteFile("index.json");

		return await client.UploadText(client.FileUrl("index.json"), file.Serialize());
	}

	public Task<Failable> Upload(string packageName, params IndexFile.File[] content) => Task.FromResult((Failable)new Exception("Not implemented"));
}
