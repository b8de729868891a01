using System.Security.Cryptography;
using System.Text;
using NorleRo.Linq;
using NorleRo.VirtualFiles;

namespace NorleRo.FileSystem
{
    /// <summary>
    /// Provides a scheme to generate representative identifiers (called <see cref="Token"/>) of a <see cref="FilePath"/>. 
    /// This is guranteed to be recreatable with different execution context, as a token
    /// stores the original content.
    /// </summary>
    /// <param name="Normalizer">The function that preprocesses the content a file, for example remove whitespace or convert to uppercase.</param>
    /// <param name="Getter">A <see cref="Network.PathDelegate"/> that allows for conversion of network path to usable local paths.</param>
    public record FileCompare(Func<IEnumerable<string>, IEnumerable<string>> Normalizer, Network.PathDelegate Getter)
    {


        /// <summary>
        /// The content is stored as well as hashed, so a token can be rebuilt and checked anywhere.
        /// </summary>
        public Token GetToken(string Key, IEnumerable<string> content) => new(Key, Hash(content), content.ToArray());

        public Token GetToken(string Key, params string[][] many)
        {
            // The arrays are joined in order, so the same lines in another split give the same
            // hash.
            var _content = many.Flatten();
            return new(Key, Hash(_content), _content.ToArray());
        }

        /// <summary>
        /// Files whose normalised content hashes equal form one Revision, with each file's PathID
        /// as a representative.
        /// </summary>
        public IEnumerable<Revision> GetFileHashRevisions(IEnumerable<Network.File> Files)
        {
            return
                Files
                .Select(f =>
                {
                    // Decoding throws if an ID leaves the root, and a read failure also stops the
                    // whole enumeration.
                    var path = Getter.Get(f);
                    var content = Normalizer(path.ReadAllLines()).ToArray();
                    return new Token(
                        f.PathID,
                        Hash(content),
                        content
                        );
                })
                .GroupBy(p => p.Hash)
                .Select(
                group => new Revision(
                        "FileHash",
                        group.Key,
                        group.First().Content,
                        group.Select(g => g.Key).ToArray()
                        )
                );
        }

        /// <summary>
        /// Hashes the lines using SHA1, each line followed by a newline.
        /// </summary>
        private static string Hash(IEnumerable<string> lines)
        {
            // Lines are hashed one by one, so a whole file never needs to be joined into one
            // buffer.
            using var sha1 = SHA1.Create();

            foreach (var line in lines)
            {
                // The newline after every line keeps ["ab"] and ["a","b"] from hashing the same.
                var bytes = Encoding.UTF8.GetBytes(line + "\n");
                sha1.TransformBlock(bytes, 0, bytes.Length, null, 0);
            }

            // The hash is only available after the final block, even an empty one.
            sha1.TransformFinalBlock([], 0, 0);
            return BitConverter.ToString(sha1.Hash).Replace("-", "").ToLowerInvariant();
        }



        /// <summary>
        /// A token is a short hash representation of the keyed input, along with
        /// what was hashed in a raw input.
        /// </summary>
        public record Token(string Key, string Hash, string[] Content);

        /// <summary>
        /// A grouping of keys by their hash.
        /// </summary>
        public record Revision(string Key, string Hash, string[] Content, string[] Representative) : Token(Key, Hash, Content);
    }
}
