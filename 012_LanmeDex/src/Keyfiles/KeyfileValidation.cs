/*
 * Checks an RSA signature made with SHA-1 over the ASCII bytes of a phrase, using a base64 PKCS#1
 * public key, and wraps the result as a Failable for key file checks.
 */
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using NorleRo.Classes;

namespace LanmeDex.Keyfiles;

using System.Text;

public class
RSASH1Validation {
	readonly RSACryptoServiceProvider rsa = new();
   readonly string SHA1 = CryptoConfig.MapNameToOID(nameof(SHA1));

	public RSASH1Validation(string publicKeyString) {
		var importPub = Convert.FromBase64String(publicKeyString);
		rsa.ImportRSAPublicKey(importPub, out _);
   } 



   public bool Verify(string pharse, byte[] hash256) {
		var phrase_bytes = Encoding.ASCII.GetBytes(pharse);
		return rsa.VerifyData(phrase_bytes, SHA1, hash256);
	}

	/// <summary>
	/// Base64 is tried first and hex second. A string valid in both encodings is read as base64,
	/// and one valid in neither returns false.
	/// </summary>
	public bool Verify(string phrase, string hash) {
		byte[] hash_bytes;
		try {
			hash_bytes = Convert.FromBase64String(hash);
		} catch {
			try {
				hash_bytes = Convert.FromHexString(hash);
			} catch {
				return false;
			}
		}
		return Verify(phrase, hash_bytes);
	}
}


public static class KeyFileValidationExtensions {
   public static Failable Validate(this RSASH1Validation self, string collarID, string keyfile) {
      try {
			if (!self.Verify(collarID, keyfile)) 
            return new KeyfileValidationException("Invalid hash.");
         return true;
      }
      catch(Exception e) { return e; }
   }
}
