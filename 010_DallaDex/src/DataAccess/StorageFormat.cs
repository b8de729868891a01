/*
 * Saves and loads backup objects as files, with shared StorageFormat instances selecting the
 * behavior. The base methods save with JsonFile.Save and read with JsonFile.TryRead, and a failed
 * read becomes an exception. JSON uses them unchanged. SHACrypto calls IHashedFile.SetEncryption
 * before saving backups that implement IHashedFile, and after reading it rejects those that
 * IHashedFile.IsInvalid flags. Crypto runs the same hash steps but serializes with the flattened
 * JSONSerializer and reads and writes the file text itself.
 */
using System.Security.Cryptography;
using DallaDex.FileIO;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.JSON;

namespace DallaDex.DataAccess;

public abstract class StorageFormat
{
    /// <summary>
    /// Both formats are single shared instances with no state.
    /// </summary>
    public static StorageFormat JSON { get; } = new JSONFormat();

    public static StorageFormat SHACrypto { get; } = new SHACryptoFormat();

    public virtual Failable Store<TBackup>(FilePath path, TBackup backup) where TBackup : new()
    {
        return JsonFile.Save(path, backup);
    }

    public virtual Failable<TBackup> Read<TBackup>(FilePath path) where TBackup : new()
    {
        // A failed read gives only a generic message and keeps no underlying cause.
        if (!JsonFile.TryRead<TBackup>(path, out var backup))
        {
            return new Exception("Could not read file");
        }

        return backup;
    }

    public sealed class JSONFormat : StorageFormat
    {

    }

    public sealed class SHACryptoFormat : StorageFormat
    {
        public override Failable<TBackup> Read<TBackup>(FilePath path)
        {
            var backup = base.Read<TBackup>(path);

            // Backups whose type does not implement IHashedFile are returned without any check.
            if (backup.Value is IHashedFile hashedFile && IHashedFile.IsInvalid(hashedFile))
            {
                return new Exception("Error reading file");
            }

            return backup;
        }

        public override Failable Store<TBackup>(FilePath path, TBackup backup)
        {
            if (backup is IHashedFile hashedFile)
            {
                // Backups that do not implement IHashedFile are saved as they are.
                IHashedFile.SetEncryption(hashedFile);
            }

            return base.Store(path, backup);
        }
    }

    private sealed class Crypto : StorageFormat
    {
        private static JSONSerializer serializer => JSONSerializer.Flattened;

        public override Failable<TBackup> Read<TBackup>(FilePath path)
        {
            if (!path.IsValid)
            {
                return new Exception("Path not found");
            }

            // The lines are joined with "\n", so the serializer gets that line ending whatever the
            // file used.
            var json = serializer.Deserialize<TBackup>(string.Join("\n", path.ReadAllLines()));

            if (json.Failed)
            {
                return json.Exception;
            }

            if (json.Value is IHashedFile hashedFile && IHashedFile.IsInvalid(hashedFile))
            {
                return new Exception("Error reading file");
            }

            return json;
        }

        public override Failable Store<TBackup>(FilePath path, TBackup backup)
        {
            if (backup is IHashedFile hashedFile)
            {
                IHashedFile.SetEncryption(hashedFile);
            }

            // Serializes with the runtime type of backup rather than TBackup.
            var json = serializer.Serialize(backup, backup.GetType());

            // Exceptions from the write become a failed result, and true converts to success.
            try
            {
                path.WriteFile(json);

                return true;
            }
            catch (Exception e)
            {
                return e;
            }
        }
    }
}
