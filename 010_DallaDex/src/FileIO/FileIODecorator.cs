/*
 * Wraps a file manager and a file browser behind one IFileIO so that either side can be swapped or
 * extended. FileIO is the concrete wrapper and adds no behaviour of its own. FileIODecorator sends
 * listing and lookup by ID (Content, Binding, GetContent) to the browser, and sends create,
 * exists, save and remove calls to the manager. Each of these is a virtual member that a subclass
 * may override. FileManagerExtensions adds a one-step save that creates a file object and then
 * saves it.
 */
using System.Collections.Generic;
using NorleRo.Attributes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DallaDex.FileIO;

public class FileIO<TEntry> : FileIODecorator<TEntry>
{
	public FileIO( IFileIO<TEntry> fileIo ) : base( fileIo )
	{
	}

	public FileIO( IFileManager<TEntry> manager, IFileBrowser<TEntry> browser ) : base( manager, browser )
	{
	}
}

/// <summary>
/// Maintains File Browser and File Manager functionality, inheritable object identifying as a new File Io.
/// </summary>
/// <typeparam name="TEntry"></typeparam>
public abstract class FileIODecorator<TEntry> : IFileIO<TEntry>
{
	private readonly IFileManager<TEntry> manager;
	private readonly IFileBrowser<TEntry> browser;

	public FileIODecorator( IFileManager<TEntry> manager, IFileBrowser<TEntry> browser )
	{
		this.manager = manager;
		this.browser = browser;
	}

	/// <summary>
	/// A combined IFileIO acts as both manager and browser, so both fields refer to the same
	/// object.
	/// </summary>
	public FileIODecorator( IFileIO<TEntry> fileIo ) : this( fileIo, fileIo )
	{
	}

	public IObservableList<IFile<TEntry>> Content => browser.Content;

	public IObservableList<IFile> Binding => browser.Binding;

	public virtual IFile<TEntry> CreateFile(IDisplayable naming, TEntry Content) => manager.CreateFile( naming, Content );

	public virtual IFile CreateFile( IDisplayable naming ) => manager.CreateFile( naming );

	public virtual bool FileExists( IDisplayable naming, out IFile file ) => manager.FileExists( naming, out file );

	public virtual IFile<TEntry> GetContent( IFile file ) => browser.GetContent( file );

	public virtual void Remove( IFile file ) => manager.Remove( file );

	public virtual void Save( IFile file, TEntry content ) => manager.Save( file, content );

	public virtual void Save(IFile<TEntry> file ) => manager.Save( file );

}


public static class FileManagerExtensions
{
	/// <summary>
	/// Create File from object
	/// </summary>
	/// <param name="self"></param>
	/// <param name="naming"></param>
	/// <param name="content"></param>
	/// <typeparam name="TType"></typeparam>
	/// <returns></returns>
	public static bool Save<TType>( this IFileManager<TType> self, IDisplayable naming, TType content )
	{
		// The result is always true, because nothing returned by the manager's Save is checked.
		var file = self.CreateFile( naming, content  );
		self.Save(file);
		return true;
	}

}
