/*
 * Base for managers that store each entry as its own SerializableDRANOVEXFile instead of inside
 * one collection file. The protected files list is turned into typed IFile wrappers through the
 * two abstract conversions. CreateFile reserves a stored file through FileStorageOld and keeps it
 * in unsavedFiles under its ID. This lets a later Save find the file before it appears in files.
 * Save writes the converted content and persists it, and Remove deletes the stored file.
 */
using System;
using System.Collections.Generic;
using NorleRo.Attributes;
using NorleRo.Extensions;
using NorleRo.Reactive;

///Create boiler plate code for easy implementation of different file types / file managers

namespace DallaDex.FileIO;

abstract class MultipleFilesManager<TEntry, TSerializableContent> : IFileIO<TEntry>, IFileBrowser
where TSerializableContent : SerializableFileContent
{

	protected IObservableList<SerializableDRANOVEXFile> files;

	/// <summary>
	/// Each access builds a new projection through transformSerializedToInterface.
	/// </summary>
	public IObservableList<IFile<TEntry>> Content => files.Convert(transformSerializedToInterface);

	public IObservableList<IFile> Binding => Content.Convert(f => (IFile) f);

	Dictionary<int, SerializableDRANOVEXFile> unsavedFiles = new();

	protected abstract TEntry transformContentToEntry( TSerializableContent content );

	protected abstract TSerializableContent transformEntryToContent(IDisplayable naming, TEntry content);

	IFile<TEntry> transformSerializedToInterface( SerializableDRANOVEXFile file )
	{
		if (file.FileContent is TSerializableContent storableContent)
		{
			return new DRANOVEXFileWrapper<TEntry>( file, transformContentToEntry( storableContent ) );
		}

		// A file whose content is not the expected serializable type cannot become an entry, so
		// the projection throws.
		throw new InvalidOperationException( $"{file.FileContent.GetType()} is not of type {typeof(TSerializableContent)}" );
	}

	public IFile<TEntry> CreateFile( IDisplayable naming, TEntry Content )
	{
		var file = CreateFile( naming );

		// The returned wrapper reuses the ID of the reserved file so that Save can match it.
		return new FileWrapper<TEntry>( file, Content ) { ID = file.ID };

	}

	public IFile CreateFile( IDisplayable naming )
	{

		if (Binding.TryGet(f => f.Name == naming.Name, out var file))
			return file;


		var sm = FileStorageOld.GetFileOrCreateNew<TSerializableContent>( naming );


		unsavedFiles.AddOrUpdate( sm.ID, sm );

		return new FileWrapper( naming ) { ID = sm.ID};
	}

	public void Save( IFile file, TEntry entry )
	{
		// A file that is already listed is found first; a newly created file is found in
		// unsavedFiles by its ID. A file with an unknown ID is skipped without saving.
		if(tryGetDRANOVEXFile(file, out SerializableDRANOVEXFile dranovexFile) || 
			unsavedFiles.TryGetValue(file.ID, out dranovexFile))
		{
			dranovexFile.FileContent = transformEntryToContent(file, entry);
			FileStorageOld.Save( dranovexFile );
		}
	}

	public void Save( IFile<TEntry> file ) => Save( file, file.FileContent );

	public bool FileExists( IDisplayable naming, out IFile file )
	{
		bool contained = Content.TryGet( f => f.Name == naming.Name, out IFile<TEntry> match );
		file = contained ? match : null;
		return contained;
	}

	public IFile<TEntry> GetContent( IFile file )
	{
		if (file is IFile<TEntry> typedFile)
			return typedFile;

		if (Content.TryGet( f => f.ID == file.ID, out IFile<TEntry> match ))
			return match;

		return null;
	}

	bool tryGetDRANOVEXFile(IFile file, out SerializableDRANOVEXFile dranovexFile)
		=> files.TryGet( vf => vf.ID == file.ID, out dranovexFile );

	public void Remove( IFile file )
	{
		if (tryGetDRANOVEXFile( file, out SerializableDRANOVEXFile dranovexFile ))
			FileStorageOld.Delete( dranovexFile );
	}
}
