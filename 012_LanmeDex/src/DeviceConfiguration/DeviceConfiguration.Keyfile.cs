/*
 * Validates key files that carry a numeric ID and a key, returning the ID on success or an
 * exception as the failure. Files ending in .key hold the ID and key on their first two non-empty
 * lines and are checked by DropOffValidation. .keyx files are read as XML and checked as an RSA
 * signature over the ID text using SHA-1. Failed verifications are counted per ID and per key, and
 * once either count reaches three, further attempts are refused. With AllowMock set, a numeric
 * first line is accepted without verification.
 */
using System;
using System.Text;
using System.Linq;
using System.IO;

using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Parsers;
using NorleRo.Threading;

namespace LanmeDex.DeviceConfiguration;

public class KeyfileValidationException : Exception
{
    public KeyfileValidationException(string message) : base(message) { }
    public KeyfileValidationException(string message, Exception innerException) : base(message, innerException) { }
}

public class KeyFileVerification
{
    public bool AllowMock { get; init; } = false;

    /// <summary>
    /// These validators and counters live as long as the instance, so failure counts build up
    /// across calls.
    /// </summary>
    private _bruteForcedetection bff = new();
    private RSASH1Validation rsa = new(kittenHolder);
    private DropOffValidation gpsPlusX = new();

    /// <summary>
    /// _isGPSXCrypto is read when the lambda runs, not when it is created, so declaring it on the
    /// next line is fine.
    /// </summary>
    private static Predicate<string> _isKeyfile = (ext) => ext == ".keyx" || _isGPSXCrypto(ext);
    private static Predicate<string> _isGPSXCrypto = (ext) => ext == ".key";

    private static readonly string kittenHolder = "MIIBCgKCAQEAteICS/LlNLL//oPH8RNdRFSWOOeDitmFCnlLKB4Ocsh3kBxXlWR/fz1T/j2V9Iw39V7Y4KJacfcIqGa5iTB/6fVuocWxjbBHDklpMfy9kz63iCSRnXExSFjHyXRHVZPBUOvaEf8i7PMZmd4Y8NyPSq0Q1nV1xJnR7TsJ7h/YHEXzjOwJFXveh99xn9y0BVDGwJ7sQ1F4AvJyJNsiyxYjBETC/dPw+ogsSq17Ono8IazhkRMId4AJLzAeQG+T1QdT0jwMqzkg9z3pUrMmrhj17Sb1HY/5tWNRwiteKZbCHglyNr1iJ4cT5YNHSuzYteEDc5qU9cfUZk+hn59j0d3oLQIDAQAB";

    public bool IsKeyfile_unvalided(FilePath pathkeyfile)
    {
        return true;
    }

    public Failable<uint> ValidateKeyFile(FilePath pathkeyfile)
    {
        string extension = Path.GetExtension(pathkeyfile);
        if (File.Exists(pathkeyfile) && !_isKeyfile(extension)) return _fail("File not recognized as Keyfile.");
        if (!TryGetHash(pathkeyfile, out var id, out var hash)) return _fail("Data of Keyfile not recognized.");

        // Mock IDs return before any signature check and are never added to the failure counters.
        if (AllowMock && uint.TryParse(id, out uint mockID)) return mockID;
        // The ID text is the signed message. The .key branch uses DropOffValidation, and the other
        // branch uses the RSA check, whose Failable result is converted to bool.
        bool verified = _isGPSXCrypto(extension) ? gpsPlusX.Verify(id!, hash!) : (bool)rsa.Validate(id!, hash!);
        // The ID is parsed again here because TryGetHash does not hand back the number; TryGetHash
        // has already required that the parse succeed.
        verified &= uint.TryParse(id!, out uint realID);
        if (!verified)
        {
            // Only failed verifications are counted, and nothing resets the counters, so they only
            // grow.
            bff.Increment(realID, hash!);
        }
        return verified ? realID : new KeyfileValidationException("Keyfile verification failed.");
    }

    private bool TryGetHash(string pathkeyfile, out string? collarID, out string? key)
    {
        if (!tryGethash(pathkeyfile, out collarID, out key)) return false;
        if (!uint.TryParse(collarID, out uint uintCollarID)) return false;
        // Once the ID or the key has three failures, the attempt is refused after a short wait,
        // without any verification.
        if (bff.AtLimit(uintCollarID, key!))
        {
            Timers.Wait(100);
            return false;
        }
        return true;
    }

    private bool tryGethash(string pathkeyfile, out string? collarID, out string? key)
    {
        collarID = null;
        key = null;
        if (AllowMock)
        {
            // In mock mode, the first non-empty line becomes the ID and the key is empty. A file
            // with no non-empty lines falls through to the normal readers.
            string[] content = File.ReadAllLines(pathkeyfile).Where(line => line != "").ToArray();
            if (content.Count() >= 1)
            {
                collarID = content[0];
                key = "";
                return true;
            }
        }
        if (_isGPSXCrypto(Path.GetExtension(pathkeyfile)))
        {
            string[] content = File.ReadAllLines(pathkeyfile).Where(line => line != "").ToArray();
            if (content.Count() >= 2)
            {
                collarID = content[0];
                key = content[1];
                return true;
            }
            return false;
        }

        XMLValueExtractor extractor = new XMLValueExtractor(pathkeyfile);
        // Both lookups must succeed: the ID attribute of the collar node and the text of the key
        // node.
        return extractor.TryGetNodeAttribute("collar", "ID", out collarID) && extractor.TryGetNodeValue("key", out key);
    }

    private Exception _fail(string msg) => new KeyfileValidationException(msg);

    private record _bruteForcedetection
    {
        private const int LIMIT = 3;

        private CountTracker<string> keys = new CountTracker<string>();
        private CountTracker<UInt32> ids = new CountTracker<UInt32>();

        /// <summary>
        /// Increment is only reached after AtLimit has returned false, so no count passes LIMIT and
        /// an equality test is enough.
        /// </summary>
        public bool AtLimit(uint id, string key) => keys.CountOf(key) == LIMIT || ids.CountOf(id) == LIMIT;

        public void Increment(uint id, string key)
        {
            keys.Increment(key);
            ids.Increment(id);
        }
    }

}

public class MockValidation
{

}

public class DropOffValidation
{
    private static readonly UInt16[] hiddenTreasure = new UInt16[16];

    public bool Verify(string id, string crypto)
    {
        if (!uint.TryParse(id, out uint realID)) return false;
        return Verify(realID, crypto);
    }
    public bool Verify(uint id, string crypto)
    {
        // The key must be exactly 64 characters. Each ASCII byte is shifted down by 63; for
        // example, 'A' (65) becomes 2.
        if (crypto.Length != 64) return false;
        var encrypt = Encoding.ASCII.GetBytes(crypto).Select(b => (byte)(b - 63)).ToArray();
        long decypheredID = 0;
        // Collects 16 bits from the decoded bytes at the positions listed in hiddenTreasure.
        // Shifting right before adding 0x8000 moves the bit taken at step i to bit i of the
        // result. An ID above 0xFFFF can therefore never match.
        for (int i = 0; i <= 0xF; i++)
        {
            decypheredID >>= 1;
            ushort bitPosition = hiddenTreasure[i];
            int resultOfBitMask = encrypt[bitPosition / 8] & (1 << bitPosition % 8);
            if (resultOfBitMask != 0) decypheredID += 0x8000;
        }
        return decypheredID == id;
    }

}

public class RSASH1Validation
{
    private readonly System.Security.Cryptography.RSACryptoServiceProvider rsa = new();
    /// <summary>
    /// This is the OID for SHA-1, passed to VerifyData as the hash algorithm.
    /// </summary>
    private readonly string SHA1 = System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1")!;

    public RSASH1Validation(string publicKeyString)
    {
        var bytes = Convert.FromBase64String(publicKeyString);
        // The decoded bytes must be a PKCS#1 RSAPublicKey structure.
        rsa.ImportRSAPublicKey(bytes, out _);
    }

    public bool Verify(string pharse, byte[] hash256)
    {
        var message = Encoding.ASCII.GetBytes(pharse);
        // VerifyData hashes the ASCII bytes of the phrase with SHA-1 and checks hash256 as the
        // signature over that digest.
        return rsa.VerifyData(message, SHA1, hash256);
    }

    public bool Verify(string phrase, string hash)
    {
        byte[] hashBytes;
        // Tries base64 first and then hex, returning false when neither decodes. A hex string that
        // is also valid base64, such as "abcd", is decoded as base64.
        try
        {
            hashBytes = Convert.FromBase64String(hash);
        }
        catch
        {
            try
            {
                hashBytes = Convert.FromHexString(hash);
            }
            catch
            {
                return false;
            }
        }
        return Verify(phrase, hashBytes);
    }
}

public static class KeyFileValidationExtensions
{
    /// <summary>
    /// Any exception thrown by Verify becomes a failure result instead of propagating.
    /// </summary>
    public static Failable Validate(this RSASH1Validation self, string collarID, string keyfile)
    {
        try
        {
            return self.Verify(collarID, keyfile) ? true : new KeyfileValidationException("Invalid hash.");
        }
        catch (Exception ex)
        {
            return ex;
        }
    }
}
