/*
 * Exception types that carry the token of a failed download request alongside the original error,
 * reusing its message.
 */
using DallaDex.Data;
using IxdaVel;

namespace DevUI.UserControls.DataDownload
{
    public class DownloadException<TProgressToken> : Exception
    {
        public TProgressToken Token { get; }

        /// <summary>
        /// innerException must not be null: its Message is read while calling the base constructor.
        /// </summary>
        public DownloadException(TProgressToken token, Exception innerException) : base(innerException.Message,
            innerException)
        {
            Token = token;
        }
    }

    public class DataDownloadException : DownloadException<DataRequestToken>
    {
        public DataDownloadException(DataRequestToken token, Exception innerException)
            : base(token, innerException)
        {
        }
    }
}
