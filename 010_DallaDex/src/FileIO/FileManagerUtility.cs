/*
 * Name-based convenience layer over an IFileManager. The string overloads wrap the name in a
 * Displayable, and For builds the utility with type inference.
 */
using NorleRo.Attributes;
using NorleRo.Interfaces;

namespace DallaDex.FileIO
{
	public class FileManagerUtility
	{
		public static FileManagerUtility<TTarget> For<TTarget>( IFileManager<TTarget> manager )
			=> new(manager);
	}

	public class FileManagerUtility<TType>
	{
		readonly IFileManager<TType> manager;

		public FileManagerUtility( IFileManager<TType> manager )
		{
			this.manager = manager;
		}

		public bool FileExists(IDisplayable naming)
			=> manager.FileExists(naming, out IFile _);

		public bool FileExists( string name )
			=> FileExists( new Displayable( name ) );

		public void AddOrReplace( IDisplayable naming, TType content )
		{
			// CreateFile supplies a file object for the name. The manager's Save then decides
			// whether to add a new entry or replace an existing one.
			IFile file = manager.CreateFile( naming );

			manager.Save( file, content );
		}

		public void AddOrReplace( string name, TType content )
			=> AddOrReplace( new Displayable( name ), content );

		public void Remove(string name )
			=> Remove(new Displayable( name ));


		public void Remove( IDisplayable naming )
		{
			// Names that do not exist are ignored.
			if (manager.FileExists( naming, out IFile file))
				manager.Remove( file );
		}
	}
}
