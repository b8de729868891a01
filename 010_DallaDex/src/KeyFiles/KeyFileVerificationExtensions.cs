/*
 * Checks and loads key files through one shared KeyFileVerification instance. GetKeyfile returns
 * the validation failure as it is, or builds a KeyFile from the path and the validated value.
 */
using System;
using LanmeDex.Data;
using LanmeDex.Keyfiles;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DallaDex.KeyFiles;

public static class KeyFileVerificationExtensions
{
	private static KeyFileVerification verification = new KeyFileVerification();

	public static bool IsKeyfile(this FilePath path)
	{
		return verification.IsKeyfile_unvalided(path);
	}

	public static Failable<KeyFile> GetKeyfile(this FilePath path)
	{
		var keyFileResult = verification.ValidateKeyFile(path);
		if (!keyFileResult.Success)
			return keyFileResult.Exception;
		return new KeyFile(path, keyFileResult.Value);
	}
}
