/*
 * Collects the files under a folder that pass an extension filter. Unless Recursivly is off, it
 * descends into subfolders, skipping any whose name contains an ExcludeFolders entry. The same
 * filters apply at every level of the recursion.
 */
using NorleRo.FileSystem;
using NorleRo.Linq;
using NorleRo.Extensions;
using NorleRo.Reflexion;

namespace NorleRo.Parsers
{
	public sealed class FileScrapper
	{
		public List<FilePath> GetFiles(Folder root)
		{
			// An empty FileExtensions list accepts every file; otherwise a file's extension must
			// equal one of the entries.
			var predicate = FileExtensions.Length == 0 ? (FilePath _) => true
														: new Predicate<FilePath>
															((s) => FileExtensions.Contains(s.GetExtension()));
			var res = root.Files.WherePredicate(predicate).ToList();
			
			if (Recursivly)
			{
				var folders = root.Subfolders;

				if (ExcludeFolders.Any())
					folders = folders.Where(s => ExcludeFolders.All(key => !s.Name.Contains(key)));

				foreach (var folder in folders)
				{
					res.AddRange(GetFiles(folder));
				}
			}

			return res;
		}

		public string[] FileExtensions { get; init; } = [];
		public bool Recursivly { get; init; } = true;
		public string[] ExcludeFolders { get; init; } = [];

	}

}
