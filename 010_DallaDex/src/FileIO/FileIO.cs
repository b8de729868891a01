/*
 * Static shortcuts that wrap a combined IFileIO, or a manager plus a browser, in a FileIO.
 */
namespace DallaDex.FileIO
{
	public static class FileIO
	{
		public static FileIO<TEntry> CreateFrom<TEntry>( IFileManager<TEntry> manager, IFileBrowser<TEntry> browser)
			=> new FileIO<TEntry>( manager, browser );

		public static FileIO<TEntry> New<TEntry>( IFileIO<TEntry> io)
			=> new(io);
	}
}
