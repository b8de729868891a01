/*
 * Gives a file an integrity check from its key. SetEncryption stores the SHA-256 of the UTF-8
 * bytes of GenerateKey as hex in SHA, and IsInvalid recomputes that hash and compares it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DallaDex.FileIO
{
    public interface IHashedFile
    {
        string SHA { get; set; }
        string GenerateKey();

        public static void SetEncryption(IHashedFile self)
        {
            var hash = self.GenerateKey();
            using var sha256 = SHA256.Create();
            var bytes = Encoding.UTF8.GetBytes(hash);
            var hashBytes = sha256.ComputeHash(bytes);

            // BitConverter writes uppercase hex pairs joined by hyphens, so the stored form is
            // like "0A-FF-..." and must be compared in that same form.
            self.SHA = BitConverter.ToString(hashBytes);
        }
        public static bool IsInvalid(IHashedFile self)
        {
            var hash = self.GenerateKey();
            // An empty key counts as invalid at once, with no hash computed.
            if (hash == "")
            {
                return true;
            }
            using var sha256 = SHA256.Create();
            var bytes = Encoding.UTF8.GetBytes(hash);
            var hashBytes = sha256.ComputeHash(bytes);
            var strHash = BitConverter.ToString(hashBytes);

            return self.SHA.Equals(strHash) == false;
        }
    }
}
