/*
 * Holds optional repository fields root, project and package; Repo lists one repository kind.
 */
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    public class SoftwarePackageYML
    {
        public Repository? Resource;

        public enum Repo
        {
            SynenexGitLab,
        }

        public class Repository
        {
            public string? root, project, package;
        }
    }
}
