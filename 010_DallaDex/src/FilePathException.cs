/*
 * Exception for file path problems, derived from FileIOException with the usual three
 * constructors.
 */
using DallaDex.FileIO;

namespace DallaDex
{
    public class FilePathException : FileIOException
    {
        public FilePathException() { }
        public FilePathException(string message) : base(message) { }
        public FilePathException(string message, Exception innerException) : base(message, innerException) { }
    }
}
