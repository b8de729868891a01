/*
 * Wraps a path string in FilePath, which converts implicitly to and from string, and adds
 * extension methods to inspect, split, reshape, read, create and watch files. Most methods join
 * with backslashes while Split uses the platform separator, so they agree only on Windows. Missing
 * or invalid files give empty results from ReadBytes, ReadAllLines and ReadText rather than
 * exceptions, and parent lookups rely on IsDirectory, which sees only folders that exist.
 */
using System.Diagnostics.CodeAnalysis;

using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Helpers;
using NorleRo.Linq;
using NorleRo.Types;

namespace NorleRo.FileSystem
{

    public class FilePath 
    {
        public static FilePath FromRelative(string relativePath, Folder root) {
            return FolderExtensions.CreatePath(root, relativePath);
        }

        public virtual string Path { get; }
        

        
        public FilePath(string path)
        {
            // A null path becomes empty, so Path is never null.
            this.Path = path ?? "";
        }    
        
        [return: NotNull]
        public static FilePath Relative(params string[] folder)
        {
            // With working folder C:\app, Relative("a", "b") gives C:\app\a\b\ and Relative()
            // gives C:\app\; each result ends in a backslash.
            if (folder.Length == 0)
                return Directory.GetCurrentDirectory() + "\\";
            return Directory.GetCurrentDirectory() + "\\" + string.Join("\\", folder) + "\\";
        }

        public static implicit operator string(FilePath path)
        {
            return path.Path;
        }

        public static implicit operator FilePath(string path)
        {
            return new FilePath(path);
        }

        public bool IsValid => (bool)PathValidations.ValidFile(Path);        

        public override string ToString()
        {
            return Path;
        }

    }
   
    public static class FilePathExtensions
    {
        public static string DoubleTheSlashes(this FilePath path)
        {
            // C:\a\b becomes C:\\a\\b; an existing double backslash splits into an empty piece and
            // becomes four.
            return string.Join(@"\\", path.Path.Split("\\"));
        }

        public static bool Delete(this FilePath self)
        {
            // A missing file counts as deleted; false comes only when File.Delete throws.
            if (self.Exists())
            {
                try
                {
                    File.Delete(self);
                }
                catch { return false; }
            }
            return true;
        }

        public static string GetExtension(this FilePath self)
        {
            return Path.GetExtension(self.Path);
        }       

        /// <summary>
        /// Sorts descending by write time, so this returns the newest file. Missing
        /// files have the default date and sort last. An empty input gives null.
        /// </summary>
        public static FilePath Newest(this IEnumerable<FilePath> self)
        {
            var filesWithTimes = self.Select(f => (f.FileDate(), f));
            return filesWithTimes.SortedList((a, b) => b.Item1.CompareTo(a.Item1)).Select(f => f.Item2).FirstOrDefault()!;
        }

        public static string FileName(this FilePath self, bool withExtension = true)
        {            
            if (!withExtension)
                return Path.GetFileNameWithoutExtension(self.Path);
            return Path.GetFileName(self.Path);
        }

        /// <summary>
        /// Name of the folder that holds the file.
        /// </summary>
        public static string FolderName(this FilePath self)
        {
            return Path.GetFileName(Path.GetDirectoryName(self.Path)) ?? "";
        }

        public static long FileLength(this FilePath self)
        {
            // FileInfo.Length throws for a missing file, unlike FileDate, which returns a default.
            FileInfo info = new FileInfo(self.Path);
            return info.Length;
        }

        public static DateTime FileDate(this FilePath self)
        {
            // A file that fails validation gives DateTime default, which Newest sorts last and
            // SubscribeChanges never sees as newer.
            if (!(bool)self.ValidateFile())
                return default;
            return File.GetLastWriteTime(self.Path);
        }

        public static bool Exists(this FilePath self)
        {
            return File.Exists(self);            
        }

        public static bool IsAbolute(this FilePath self)
        {
            return System.IO.Path.IsPathRooted(self.Path);
        }

        public static bool NotEmpty(this FilePath self)
        {
            return self.Path != "";
        }

        public static bool CanCreateFile(this FilePath self)
        {
            // True when the path is no existing folder and its parent folder already exists.
            return !self.IsDirectory() && Directory.Exists(self.GetParentDirectory());
        }

        public static string FriendlyName(this FilePath self, bool useExtensions = false)
        {
            // Existing folders keep their whole last segment, so a folder named v1.2 is not cut at
            // the dot.
            if (self.IsDirectory())
                return Path.GetFileName(self.Path);
            else if (!useExtensions)
                return Path.GetFileNameWithoutExtension(self.Path);
            else return Path.GetFileName(self.Path);
        }


        public static bool Contains(this FilePath self, string value, bool IgnoreCase = true)
        {
            if (!IgnoreCase)
                return self.Path.Contains(value);

            return self.Path.Contains(value, StringComparison.CurrentCultureIgnoreCase);

        }

        public static string AsReleativeFrom(this FilePath self, Folder folder)
        {
            // A plain prefix test: C:\a\b\f.txt from folder C:\a gives \b\f.txt, keeping the
            // leading separator.
            if (self.Path.StartsWith(folder.Location))
                return new string(self.Path.Skip(folder.Location.Path.Length).ToArray());
            return self.Path;
        }

        public static string[] Split(this FilePath self)
        {
            char separator = Path.DirectorySeparatorChar;
            // Empty pieces are dropped, which removes leading, trailing and doubled separators; on
            // systems whose separator is /, a backslash path stays one part.
            return self.Path.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string SetSeperator(this FilePath self, string seperator)
        {
            var parts = self.Split();            
            return string.Join(seperator, parts);
        }

        public static string PathSeperator(this FilePath self)
        {
            // Takes the first run of backslashes, so a path written with doubled ones keeps them
            // doubled when joined; a path with none falls back to one.
            var seperator = self.Path.SkipWhile(c => c != '\\').TakeWhile(c => c == '\\');
            return (seperator.Any()) ? new string(seperator.ToArray()) : "\\";
        }

        public static FilePath ConcatFileName(this FilePath self, string fileName)
        {
            string cleanPath = self.Path.TrimEnd("\\");
            string cleanFileName = fileName.TrimStart("\\");
            // C:\a\ plus f.txt gives C:\a\f.txt.
            return cleanPath + self.PathSeperator() + cleanFileName;
        }
        
        public static void CreateMissingFoldersOnPath(this FilePath self)
        {
            self.GetParentDirectory()!.CreateFolder();
        }

        public static bool TryGetParentDirectory(this FilePath self, string name, out Folder parentDirectory)
        {
            // Starts at the parent, or at the path itself if it is an existing folder, and climbs
            // until a Name matches exactly and case-sensitively, or no parent or an invalid folder
            // ends the walk; on failure the out value is null.
            var current = self.GetParentDirectory();
            while (current.IsValid)
            {
                if (current.Name == name)
                {
                    parentDirectory = current;
                    return true;
                }

                if (!current.ParentFolder.HasValue)
                    break;
                current = current.ParentFolder.Value;
            }
            parentDirectory = null!;
            return false;
        }

        public static Folder GetParentDirectory(this FilePath self) {

            // A folder path that does not exist yet is not seen as a directory, so it loses its
            // last segment below.
            if (self.IsDirectory())
                return self; // If self is a directory, return it directly

            string[] lines = self.Split();
            // C:\a\f.txt gives C:\a, with no trailing separator; a path of one part is returned
            // unchanged.
            string parent = lines.Length > 1 ? string.Join(@"\", lines.SkipLast(1)) : self.Path;

            if (self.Path.StartsWith(@"\\")) {
                return @"\\" + parent; // Preserve UNC path
            }

            return parent;
        }


        public static Folder FolderPath(this FilePath self)
        {
            if (self.IsDirectory())
                return self;
            // Unlike GetParentDirectory, the trailing separator stays: C:\a\f.txt gives C:\a\.
            string fileName = System.IO.Path.GetFileName(self);
            return self.Path.Replace(fileName, "");
        }

        public static string FriendlyString(this FilePath self)
        {
            string[] lines = self.Split();
            return string.Join(@"\", lines);            
        }

        public static FilePath CreateFile(this Folder self, string fileName)
        {            
            var result = FolderExtensions.CreatePath(self, fileName);
            // An existing file is kept; only a missing one is created.
            if (!File.Exists(result))
                File.Create(result).Close();            
            return result;
        }

        public static void CreateFile(this FilePath self)
        {
            // Unlike the Folder overload, File.Create empties an existing file.
            PathHelper.CreateMissingDirectories(self.GetParentDirectory());
            File.Create(self).Close();
        }

        public static string FriendlyCompact (this FilePath self) {
            return self.FriendlyShorten(false, 1);
        }

        public static string FriendlyInfo(this FilePath self)
        {
            return self.FriendlyShorten(true, 2);
        }

        public static string FriendlyShorten(this FilePath self, bool showRoot, int nrParents) 
        {
            string[] parts = self.Split();
            string separator = @"\";

            // Parts kept whole: the file, nrParents folders and, with showRoot, the root; longer
            // paths become ..., optionally after the root, then the tail from LastTake. For
            // FriendlyCompact the limit is 2, so a\f.txt stays whole and C:\a\f.txt is shortened.
            int spcialCount = nrParents + 1;
            if (showRoot)
                spcialCount += 1;

            if (spcialCount <= 0 || parts.Length <= spcialCount)
                return String.Join(separator, parts);
            List<string> result;
            if (!showRoot)
                result = new List<string> { "..." };
            else result = new List<string> { parts[0], "..." };

            result.AddRange(parts.LastTake(nrParents + 1));
            return String.Join(separator, result);
        }

        public static string GetExtension(this Folder self)
        {
            return Path.GetExtension((string)self);
        }

        public static IEnumerable<FilePath> WithExtension(this IEnumerable<FilePath> self, params string[] allowedExtensions)
        {
            return self.Where(f => (bool)PathValidations.ExtensionValidation(allowedExtensions)(f));
        }

        public static bool IsDirectory(this FilePath self)
        {
            // Only a folder that exists now counts; files and missing paths give false.
            if (self.Path == "") return false;               

            if (Directory.Exists(self))
                return true;

            return false;
        }

        public static ByteArray ReadBytes(this FilePath file, int count)
        {
            // An invalid file and any exception from FileByteReader both give an empty ByteArray,
            // indistinguishable from an empty file.
            if ((bool)PathValidations.ValidFile(file))
            {
                try
                {
                    var read = new FileByteReader();
                    return read.FileToByteArray(file, count);
                }
                catch { }
                return new ByteArray();
            }
            return new ByteArray();
        }

        public static string ReadText(this FilePath file)
        {
            // CRLF endings become LF, the final newline is dropped, and a missing file gives an
            // empty string.
            return string.Join("\n", file.ReadAllLines());
        }

        public static string[] ReadAllLines(this FilePath file)
        {
            if (!File.Exists(file))
                return new string[0];
            return File.ReadAllLines(file);
        }


        public static Validation ValidateFile(this FilePath file)
        {
            if (PathValidations.ValidFile(file).Failed(out var failure)) 
                return failure;
            return true;
        }

        public static IEnumerable<ByteArray> StreamBytes(this FilePath file, int batchSize, int SkipFirstNBytes = 0)
        {
            try
            {
                // A probe open catches an unreadable file up front, since C# cannot yield inside a
                // try with a catch; the real stream is opened afterwards. Nothing runs until
                // enumeration starts.
                new FileStream(file, FileMode.Open, FileAccess.Read).Dispose();
            }
            catch (Exception)
            {
                yield break;
            }

            using FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);

            byte[] buffer = new byte[batchSize];

            if (SkipFirstNBytes > 0)
            {
                byte[] skip = new byte[SkipFirstNBytes];
                fileStream.Read(skip, 0, skip.Length);
            }

            int bytesRead;
            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                // A short last batch is sliced to its length: a 10-byte file with batchSize 4
                // gives batches of 4, 4 and 2 bytes.
                yield return ((bytesRead == batchSize) ? buffer : buffer.ToByteArray().Slice(0, bytesRead));
            }



        }

        public static ByteArray ReadBytes(this FilePath file)
        {
            if ((bool)PathValidations.ValidFile(file))
            {
                try
                {
                    var read = new FileByteReader();
                    return read.FileToByteArray(file);
                }
                catch { }
                return new ByteArray();
            }
            return new ByteArray();
        }

        public static IDisposable SubscribeChanges(this FilePath self, Action onChangd){
            // An invalid file gets a disposable that does nothing, and no polling starts.
            if (!self.IsValid)
                return Disposables.DoNothing;
            
            bool keepRunning = true;
            var date = self.FileDate();
            var frequency = TimeSpan.FromSeconds(1);
            Task.Run(async () => {
                while(keepRunning)
                {
                    await Task.Delay(frequency);
                    var freshDate = self.FileDate();
                    // Only a later write time fires onChangd, on a thread-pool thread; a deleted
                    // file reads as the default date, so nothing fires until it is written again.
                    if(date >= freshDate)
                        continue;
                    date = freshDate;
                    onChangd();
                }
            });
            // Disposal only clears the flag, so a check already waiting in its delay can still run
            // and call onChangd once more.
            return Disposables.Do(() => keepRunning = false);
        }
    }

   
}
