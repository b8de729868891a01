/*
 * Validates keyfiles by extension and content and returns the collar ID they carry.
 * ValidateKeyFile reads an ID and key through TryGetHash, which refuses pairs the brute-force
 * tracker has counted to its limit. ".key" files are checked by DropOffValidation, others by the
 * RSA validator built from the embedded key string. Failures feed the tracker, whose counts live
 * as long as the KeyFileVerification instance.
 */
using System;
using System.IO;
using System.Linq;
using NorleRo.Parsers;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.FileSystem;
using System.Security.Cryptography.X509Certificates;
namespace LanmeDex.Keyfiles;

public class KeyFileVerification {
    private _bruteForcedetection bff = new();
    public static bool AllowMock { get; set; } = false; //Set to true if bypass the check is necessary. For development.

    public bool IsKeyfile_unvalided(FilePath pathkeyfile)
    {
        string ext = Path.GetExtension(pathkeyfile);
        return _isKeyfile(ext) || _isGPSXCrypto(ext);
    }
    public Failable<uint> ValidateKeyFile(FilePath pathkeyfile) {
        string ext = Path.GetExtension(pathkeyfile);

        if (File.Exists(pathkeyfile) && !_isKeyfile(ext)) 
            return _fail("File not recognized as Keyfile.");

        if (!TryGetHash(pathkeyfile, out string? collarID, out string? key))
            return _fail("Data of Keyfile not recognized.");

        // Mock mode returns the parsed ID without any signature check.
        if (AllowMock && uint.TryParse(collarID, out uint mockResult))
            return mockResult;

        // The non-short-circuit & always runs TryParse, so covertResult is definitely assigned for
        // the tracker call and the return below.
        bool result =
              (_isGPSXCrypto(ext) ? gpsPlusX.Verify(collarID, key) : rsa.Validate(collarID, key))
              & uint.TryParse(collarID, out uint covertResult);

        // A failure counts against both the ID and the key, so reaching the limit on either makes
        // TryGetHash refuse it afterwards.
        if (!result) {
            bff.Increment(covertResult, key);
        }
        
        if (!result) return new KeyfileValidationException("Keyfile verification failed.");

        return covertResult;
    }
    /// <summary>
    /// ".key" also satisfies _isKeyfile, so both extensions pass the keyfile check; comparisons are
    /// case-sensitive.
    /// </summary>
    private static Predicate<string> 
        _isKeyfile = (ext) => ext == ".keyx" || _isGPSXCrypto(ext),
        _isGPSXCrypto = (ext) => ext == ".key";
    
    /// <summary>
    /// Tries getting the ID and the key within the keyfile.  Fails gaurding overlimit within brute force detector.
    /// </summary>
    private bool TryGetHash(string pathkeyfile, out string collarID, out string key) {
        if (!tryGethash(pathkeyfile, out collarID, out key))
            return false;

        if (!uint.TryParse(collarID, out uint uintId))
            return false;

        // A blocked pair returns false after a delay, giving the caller the same outcome as
        // unreadable data.
        if (bff.AtLimit(uintId, key)) {
            Timers.Wait(100); //Give code the Illusion of thinking while protecting against timing based brute forcing.
            return false;
        }

        return true;
    }
    private bool tryGethash(string pathkeyfile, out string collarID, out string key)
    {
        collarID = null;
        key = null;

        // Mock mode takes the first non-blank line as the ID with an empty key, for any extension;
        // with no such line it falls through to the normal formats.
        if (AllowMock) {
            var dev_kf = File.ReadAllLines(pathkeyfile).Where(line => line != "").ToArray();
            if (dev_kf.Length >= 1) {
                collarID = dev_kf[0];
                key = "";
                return true;
            }
        }

        if (_isGPSXCrypto(Path.GetExtension(pathkeyfile))) {
            // Blank lines are dropped, so the ID is the first non-empty line and the key the
            // second; later lines are ignored.
            var gpsx_kf = File.ReadAllLines(pathkeyfile).Where(line => line != "").ToArray();
            if (gpsx_kf.Length >= 2) {
                collarID = gpsx_kf[0];
                key = gpsx_kf[1];
                return true;
            }
            return false;
        }
        // Other extensions are read as XML: the ID from the collar node's ID attribute, the key
        // from the key node's value.
        XMLValueExtractor xmlPrsr = new(pathkeyfile);
        return xmlPrsr.TryGetNodeAttribute("collar", "ID", out collarID)
            && xmlPrsr.TryGetNodeValue("key", out key);
    }
    static readonly string kittenHolder = "MIIBCgKCAQEAteICS/LlNLL//oPH8RNdRFSWOOeDitmFCnlLKB4Ocsh3kBxXlWR/fz1T/j2V9Iw39V7Y4KJacfcIqGa5iTB/6fVuocWxjbBHDklpMfy9kz63iCSRnXExSFjHyXRHVZPBUOvaEf8i7PMZmd4Y8NyPSq0Q1nV1xJnR7TsJ7h/YHEXzjOwJFXveh99xn9y0BVDGwJ7sQ1F4AvJyJNsiyxYjBETC/dPw+ogsSq17Ono8IazhkRMId4AJLzAeQG+T1QdT0jwMqzkg9z3pUrMmrhj17Sb1HY/5tWNRwiteKZbCHglyNr1iJ4cT5YNHSuzYteEDc5qU9cfUZk+hn59j0d3oLQIDAQAB";
    private RSASH1Validation rsa = new(kittenHolder);
    private DropOffValidation gpsPlusX = new();

    private Exception _fail(string msg) => new KeyfileValidationException(msg);

    private record _bruteForcedetection
    {
        private const int LIMIT = 3;
        private CountTracker<string> keys = new();
        private CountTracker<uint> ids = new();

        public bool AtLimit(uint id, string key) => 
            keys.CountOf(key) == LIMIT || ids.CountOf(id) == LIMIT;
        /// <summary>
        /// Increment runs only after AtLimit returned false, so neither count is at LIMIT when it
        /// is raised.
        /// </summary>
        public void Increment(uint id, string key) { 
            keys.Increment(key);
            ids.Increment(id);
        }
    }
}
#region VerificationMethods
public class MockValidation { 
}
#endregion
