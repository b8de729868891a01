/*
 * Wraps a collar backup failure and carries a settable Selection of collar IDs, which starts
 * empty.
 */
using NorleRo.Interfaces;

namespace DallaDex.DataAccess;

public class CollarBackupException : AggregateException
{
	/// <summary>
	/// Takes its message from the inner exception.
	/// </summary>
	public CollarBackupException(Exception innerException) : base(innerException.Message, innerException)
	{
	}

	public CollarBackupException(string message, Exception innerException) : base(message, innerException)
	{
	}

	public Selection InvalidCollarIDs { get; set; } = new Selection();
}
