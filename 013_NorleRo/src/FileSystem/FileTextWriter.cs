/*
 * Writes text lines to a file in two ways. FileTextWriter opens one StreamWriter on its first
 * WriteLine and keeps it, unshared, until disposal closes it; DebugWriter instead queues each line
 * as a background task that opens, writes and closes the file under its FifoSemaphore. The
 * extension methods build a FileTextWriter or FileByteWriter for a single call.
 */
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Threading;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    /// <summary>
    /// Writes each line on a background task and opens the file again every time. Each write
    /// starts after the one before it, so the lines keep their call order.
    /// </summary>
    public class DebugWriter : FileTextWriter
    {
        bool alreadyWrittenTo = false;
        Task lastWrite = Task.CompletedTask;

        public DebugWriter(FilePath path) : base(path)
        {
        }

        public override void WriteLine(string text)
        {
            lock (this)
            {
                // The first line truncates the file and later ones append.
                var mode = (alreadyWrittenTo) ? FileMode.Append : FileMode.Truncate;
                alreadyWrittenTo = true;
                lastWrite = lastWrite.ContinueWith(_ => UnsafeAction.DoTry(() =>
                {
                    // Each stream is opened with FileShare.None, so the semaphore keeps this
                    // writer's tasks from opening the file at the same time.
                    sempahore.WaitOne();
                    try
                    {
                        var writer = CreateStreamWriter(mode);
                        writer.WriteLine(text);
                        writer.Close();
                    }
                    finally
                    {
                        sempahore.Release();
                    }
                }, false, "WriteLine")(), TaskScheduler.Default);
            }
        }

        public override void Dispose()
        {
        }
    }

    public class FileTextWriter : DisposableObject
    {
        protected readonly FilePath path;
        protected Optional<StreamWriter> stream = new();
        protected FifoSemaphore sempahore = new();
        public FileTextWriter(FilePath path): base()
        {
            this.path = path;
            // Closing the writer is registered as a disposable, so disposal flushes buffered lines
            // to disk.
            AddDisposable(Disposables.Do(() =>
            {
                stream.OnValue(w => w.Close());
            }));
        }

        bool alreadyWrittenTo = false;

        public virtual void WriteLine(string text)
        {
            // The mode matters only on the first call, when the stream is opened: CreateNew for a
            // missing file, Truncate to empty an existing one; later lines go to the same open
            // stream.
            var mode = (alreadyWrittenTo) ? FileMode.Append : FileMode.Truncate;
            alreadyWrittenTo = true;
            if (!path.Exists())
                mode = FileMode.CreateNew;

            if (!stream.HasValue)
                stream.Value = new StreamWriter(new FileStream(path,mode, FileAccess.Write, FileShare.None));

            stream.Value.WriteLine(text);        

        }

        protected StreamWriter CreateStreamWriter(FileMode mode = FileMode.Append)
        {
            return new StreamWriter(new FileStream(path, mode, FileAccess.Write, FileShare.None));
        }

    }

    public static class FileWriterExtensions
    {
        public static void WriteBinFile(this FilePath self, ByteArray value)
        {
            // WriteBytes does not override, so the bytes are appended to any existing file.
            FileByteWriter.WriteBytes(value.ToArray(), self);
        }

        public static void WriteFile(this FilePath self, string text)
        {
            using FileTextWriter writer = new FileTextWriter(self);
            // Disposal closes the stream, so the file then holds just this text and one line
            // ending.
            writer.WriteLine(text);
        }

        public static FileTextWriter GetWriter(this FilePath self)
        {
            return new FileTextWriter(self);
        }

        public static void WriteFile(this FilePath self, IEnumerable<string> lines)
        {
            self.WriteFile(string.Join("\n", lines));
        }
    }
}
