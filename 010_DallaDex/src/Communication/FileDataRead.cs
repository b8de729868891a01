/*
 * Reads fixed-size pages from a file and returns the bytes, or the exception, in a result that
 * also carries the request token.
 */
using System;
using NorleRo.Classes;

using DallaDex.Data;

namespace DallaDex.Communication
{

	public sealed class FileDataRead
	{
		private readonly string filePath;
		private int PageSize;

		public FileDataRead(string filePath, int pageSize = 512)
		{
			this.filePath = filePath;
			PageSize = pageSize;
		}

		public int AmountPages()
		{
			try
			{
				long byteLength = new System.IO.FileInfo(filePath).Length;
				// Rounds up to whole pages, e.g. 1025 bytes at 512 per page gives 2 + 1 = 3.
				return (int)(byteLength / PageSize) + (byteLength % PageSize > 0 ? 1 : 0);
			}
			catch
			{
				// A missing or unreadable file counts as 0 pages.
				return 0;
			}
		}


		public ReadDataResult_Old ReadData(DataRequestToken token)
		{
			// E.g. page 3 with 2 pages at 512 gives offset 1536 and length 1024.
			var offset = PageSize * token.PageNumber;
			var length = PageSize * token.AmountPages;
			System.IO.FileStream? fileStream = null;

			try
			{
				var totalLength = new System.IO.FileInfo(filePath).Length;

				fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				// Sized to the full request, so bytes past the end of the file are left zero.
				var data = new byte[length];

				fileStream.Seek(offset, System.IO.SeekOrigin.Begin);
				fileStream.Read(data, 0, length);

				return new ReadDataResult_Old(token, data);
			}
			catch (Exception ex)
			{
				return new ReadDataResult_Old(token, ex);
			}
			finally
			{
				// Runs on success and on failure, closing the stream whenever it was opened.
				if (fileStream != null)
					fileStream.Close();
			}
		}
    }
    public class ReadDataResult_Old : Failable<ByteArray>
    {
        public DataRequestToken Token { get; }
        public ReadDataResult_Old(DataRequestToken token, Exception ex) : base(ex)
        {
            this.Token = token;
        }
        public ReadDataResult_Old(DataRequestToken token, ByteArray result) : base(result)
        {
            this.Token = token;
        }

    }
}
