using System;
using System.Collections.Generic;
using NorleRo.Attributes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DallaDex.FileIO;

/// <summary>
/// Basic class for arbitrary file handling system
/// <br></br>
/// Container object manages IDisplayables of save file
/// <br></br>
/// Can be overridden to use different and dynamically set up IDisplayables
/// </summary>
/// <typeparam name="TEntry"></typeparam>
/// <typeparam name="TSerializableContent"></typeparam>
abstract class CollectionManager<TEntry, TSerializableContent>
	: IFileIO<TEntry>, IFileManager, IFileBrowser, ICanClear
	where TSerializableContent : SerializableDisplayObject //Utility object for handling metadata
{
	/// <summary>
	/// One counter per closed generic type. It is pre-incremented, so the first ID handed out is 2,
	/// and IDs keep rising across Clear calls.
	/// </summary>
	static int containerContextFileID = 1;

	protected SerializableDRANOVEXFile   sourceFile;
	protected ObservableListSource<IFile<TEntry>> itemsSourceList;

	/// <summary>
	/// Function for retrieving or creating source file
	/// </summary>
	/// <returns></returns>
	protected abstract SerializableDRANOVEXFile getSourceFile();

	/// <summary>
	/// Create empty container
	/// </summary>
	/// <returns></returns>
	protected abstract SerilizableFileCollection<TSerializableContent> createFileContent();

	/// <summary>
	/// This is a cast view of the source file's content. It yields null if the content is not a
	/// collection of TSerializableContent.
	/// </summary>
	SerilizableFileCollection<TSerializableContent> storedCollection
	=> sourceFile.FileContent as SerilizableFileCollection<TSerializableContent>;

	/// <summary>
	/// Convert 
	/// </summary>
	/// <param name="naming"></param>
	/// <param name="content"></param>
	/// <returns></returns>
	protected abstract TSerializableContent ConvertContent(IDisplayable naming, TEntry content);

	protected abstract TEntry ConvertContent(TSerializableContent content);

	/// <summary>
	/// Builds the observable list from whatever the source file already stores.
	/// </summary>
	protected CollectionManager()
	{
		itemsSourceList = new ObservableListSource<IFile<TEntry>>();
		sourceFile      = getSourceFile();

		// Missing or empty content is replaced by a fresh container, so storedCollection has
		// something to enumerate.
		if (sourceFile.FileContent is null or EmptyFileContent)
			sourceFile.FileContent = createFileContent();

		// IDs are assigned at load time from the counter. They are not read from the stored
		// entries.
		var storedItems =
			storedCollection.Select(
				e => new FileWrapper<TEntry>(e, ConvertContent(e)) { ID = ++containerContextFileID });

		itemsSourceList.AddRange(storedItems);

	}

	/// <summary>
	/// Drop all containing files.
	/// </summary>
	public void Clear()
	{
		// The file is deleted, then fetched again through getSourceFile. The steps below repeat
		// the constructor so the list matches the reloaded file.
		FileStorageOld.Delete(sourceFile);
		itemsSourceList.Clear();

		sourceFile = getSourceFile();

		if (sourceFile.FileContent is null or EmptyFileContent)
			sourceFile.FileContent = createFileContent();

		var storedItems =
			storedCollection.Select(
				e => new FileWrapper<TEntry>(e, ConvertContent(e)) { ID = ++containerContextFileID });

		itemsSourceList.AddRange(storedItems);
	}

	/// <summary>
	/// Save Object or create new file
	/// </summary>
	/// <param name="file"></param>
	/// <param name="content"></param>
	public void Save(IFile file, TEntry content)
	{
		// Names are the key. Saving a name that is already stored replaces that entry instead of
		// adding a duplicate.
		if (!storedCollection.Contains(TContent => TContent.Name == file.Name))
		{
			var displayable = 
				ConvertContent( file, content );
				
			storedCollection.Add( displayable );

			//Add file to observable list
			itemsSourceList.Add( new FileWrapper<TEntry>( file, content ) { ID = ++containerContextFileID } );

		}
		else //update existing entry 
		{
			// Only the stored collection is edited here. The entry in itemsSourceList keeps its
			// wrapper and ID.
			overrideObject(file, content);
		}

		// Every save writes the whole source file, with all entries.
		FileStorageOld.Save(sourceFile);
	}

	public void Save(IFile<TEntry> file) => Save(file, file.FileContent);

	public void Remove(IFile file)
	{
		// Files not created as FileWrapper<TEntry> are ignored without error.
		if (file is not FileWrapper<TEntry>)
			return;

		// Both lookups go by name. Disk is written only when a stored entry was actually removed.
		if (
			storedCollection.Contains(content => content.Name == file.Name, out TSerializableContent removed))
		{
			storedCollection.Remove(removed);
			FileStorageOld.Save(sourceFile);
		}

		if (itemsSourceList.Contains(storedFile => storedFile.Name == file.Name, out IFile<TEntry> remainder))
		{
			itemsSourceList.Remove(remainder);

		}
	}

	/// <summary>
	/// Update stored IDisplayable
	/// </summary>
	/// <param name="file"></param>
	/// <param name="content"></param>
	void overrideObject(IFile file, TEntry content)
	{
		var TContent = ConvertContent( file, content );

		storedCollection.EditElement(
			elem => elem.Name == file.Name,
			match => TContent
		);
	}

	public bool FileExists(IDisplayable naming, out IFile file)
	{

		return itemsSourceList.Contains(entry => entry.Name == naming.Name, out file);
	}

	public IFile<TEntry> CreateFile(IDisplayable naming, TEntry Content)
	{
		return new FileWrapper<TEntry>( naming )
		{
			ID = ++containerContextFileID, FileContent = Content
		};
	}

	/// <summary>
	/// A known name returns the existing wrapper, so its ID stays stable. Its Description is set to
	/// the name.
	/// </summary>
	public IFile CreateFile(IDisplayable naming)
	{

		if (itemsSourceList.Contains(param => param.Name == naming.Name, out var file))
		{
			var fw = file as FileWrapper<TEntry>;
			fw.Description = naming.Name;
			return file;
		}

		return new FileWrapper<TEntry>(naming) { ID = ++containerContextFileID };
	}

	public IObservableList<IFile<TEntry>> Content => itemsSourceList;

	public IObservableList<IFile> Binding => itemsSourceList.Convert(f => (IFile) f);

	/// <summary>
	/// Lookup is by ID, not by name.
	/// </summary>
	public IFile<TEntry> GetContent(IFile file)
		=> Content.Get(f => f.ID == file.ID);
}
