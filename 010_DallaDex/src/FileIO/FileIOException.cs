/*
 * Exception type for file IO errors, with the three standard Exception constructor forms.
 */
using System;

namespace DallaDex.FileIO
{
	public class FileIOException : Exception
	{
		public FileIOException()
		{
		}

		public FileIOException( string message ) : base( message )
		{
		}

		public FileIOException( string message, Exception innerException ) : base( message, innerException )
		{
		}
	}
}
