using IxdaVel.Types;
using NorleRo.FileSystem;

namespace DallaDex.DataAccess;

/// <summary>
/// Used to store datafiles for project management storage
/// </summary>
/// <param name="Type">The type of device data</param>
public record DataFile(VASDataType Type, FilePath File);
