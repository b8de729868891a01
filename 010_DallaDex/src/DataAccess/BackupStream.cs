/*
 * Declares an integer stream type that adds nothing to its Stream<int> base, so it serves only as
 * a distinct type.
 */
using NorleRo.Reactive;

namespace DallaDex.DataAccess;

public class BackupStream : Stream<int>
{
}
