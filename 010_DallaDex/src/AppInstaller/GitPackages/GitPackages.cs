/*
 * Holds repository credentials and builds HTTP clients for one named project in that repository. A
 * Client turns file names into package file URLs and reads the project's index.json. An APIClient
 * can also delete a package file by name: it uses the delete token only for that call and caches
 * the project's file list after the first fetch. GetAPIClient succeeds only when the repository
 * has a delete token, while GetClient always returns a client with the read token.
 */
using DallaDex.DevOps.Network;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;


namespace DallaDex.AppInstaller.GitPackages
{
    public class GitPackages
    {
        public class Repository: Named
        {
            /// <summary>
            /// No DeleteToken is set here, so GetAPIClient fails for this repository.
            /// </summary>
            public static Repository DefaultReadOnly = new Repository
            {
                ProjectID = 173,
                Token = "<DEPLOY_TOKEN>",
            };

            /// <summary>
            /// The ID of the Project (used for API calls)
            /// </summary>
            public int ProjectID;
            public string Token;

            public string? DeleteToken;

        }

        /// <summary>
        /// Holds the whole Repository, not only a token; each client copies its ProjectID and
        /// tokens when it is created.
        /// </summary>
        public required Repository Token { get; init; }

        #region Clients
        public class Client: HTTPClient
        {
            /// <summary>
            /// The ID of the Project (use for API calls)
            /// </summary>
            public required int ProjectID;
            public required string ProjectName;

            public string FileUrl(string name)
                => GitLabURLs.FileByName(ProjectID, ProjectName, name, "all");

            public async Task<Failable<TIndexFile>> ReadIndexFile<TIndexFile>(string packageName)
                where TIndexFile: IndexFile, new()
                => await this.RequestIndexFile<TIndexFile>(FileUrl("index.json"));

            /// <summary>
            /// Reads the project's index.json and parses it as a plain IndexFile.
            /// </summary>
            public async Task<Failable<IndexFile>> ReadIndexFile(string packageName)
                => await this.RequestJSON<IndexFile>(FileUrl("index.json"));
        }

        public class APIClient: Client
        {
            public required string DeleteToken;

            /// <summary>
            /// Filled by the first DeleteFile call whose fetch succeeds and reused by later calls
            /// on the same instance.
            /// </summary>
            Optional<GitLabURLs.File[]> packageFiles = new();

            public async Task<Failable> DeleteFile(string filename)
            {
                var bakToken = Token;
                // Puts the read token back on every exit, including a failed fetch and the delete
                // itself.
                using var _ = Disposables.Do(() => Token = bakToken);

                Token = DeleteToken;

                if (!packageFiles.HasValue)
                {
                    var files = await GitLabURLs.FetchPackageFiles(this, ProjectID, ProjectName);
                    if (files.Failed)
                        return files.Exception;
                    packageFiles = files.Value;
                }


                // Deletes the first listed file whose name matches exactly, addressed by its
                // package id and file id.
                if (packageFiles.Value.TryGet(f => f.file_name == filename, out var file))
                    return await Delete(GitLabURLs.FileByID(ProjectID, file.package_id, file.id));

                Token = bakToken;
                return new Exception("Package file not found");
            }
        }

        public Failable<APIClient> GetAPIClient(string projectName)
        {
            if ((Token.DeleteToken is not null))
            {
                return new APIClient
                {
                    ProjectID = Token.ProjectID,
                    ProjectName = projectName,
                    DeleteToken = Token.DeleteToken,
                    Token = Token.Token,
                };
            }
            return new UnauthorizedAccessException("No delete token given. Deleting files requires an API Access token.");
        }

        /// <summary>
        /// Builds a new client on every call.
        /// </summary>
        public Client GetClient(string projectName) => new Client
        {
            ProjectID = Token.ProjectID,
            ProjectName = projectName,
            Token = Token.Token,
        };

        #endregion
    }
}
