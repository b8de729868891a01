/*
 * Keeps a reactive list of stored save files for each file extension. The lists follow
 * FileStorageOld.Files through a DynamicData subscription that the constructor sets up.
 */
using System.Reactive.Linq;
using DynamicData;
using Serilog;
using DallaDex.FileIO;
using NorleRo;
using Constants = IxdaVel.Drivers.Constants;

// ReSharper disable once CheckNamespace
namespace DallaDex.FileIO;

class FileManagerFactory
{
	Dictionary<FileExtension, SourceList<SerializableDRANOVEXFile>> extension = new();
	
	public FileManagerFactory()
	{
		var files = FileStorageOld.Files;
		//Changes to available save files
		files.Connect()
			 .Subscribe(changes => updateDict(changes, ((IEnumerable<SerializableDRANOVEXFile>) files.Items)));
	}

	void updateDict(IChangeSet<SerializableDRANOVEXFile> changes, IEnumerable<SerializableDRANOVEXFile> files)
	{
		// Collects the extensions touched by this change set. A single-item change contributes its
		// current item and a range change contributes its whole range. Grouping then drops
		// repeated extensions.
		var extensions = changes.SelectMany(c => c.Type == ChangeType.Item
									? (IEnumerable<SerializableDRANOVEXFile>) new[] { c.Item.Current }
									: c.Range)
								.GroupBy(f => f.Extension)
								.Select(g => g.Key);

		foreach (var key in extensions)
		{
			// Diffing against every current file also drops files that were removed.
			var filesWithExtension = files.Where(f => f.Extension == key);
			
			if (extension.TryGetValue(key, out SourceList<SerializableDRANOVEXFile> g))
				g.EditDiff(filesWithExtension);

			else
			{
				extension.Add(key, new SourceList<SerializableDRANOVEXFile>());
				extension[key].EditDiff(filesWithExtension);
			}
		}
			
		

	}
}
