using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.FileSystem
{
    /// <summary>
    /// Pairs an object with its original file path, allowing for it to be saved at its original location.
    /// This may be useful for master files in program setup.
    /// 
    /// Wraps the <typeparamref name="TJson"/> object together with a <see cref="FilePath"/> to track its on-disk location.
    /// </summary>
    public record JsonFile<TJson>(TJson Value, FilePath Path) : IHasValue<TJson> where TJson : JsonFile
    {
        /// <summary>
        /// Writes Value back to the path it was loaded from and reports failure instead of
        /// throwing.
        /// </summary>
        public Failable Save()
        {
            return JsonFile.Save(Path, Value);
        }
    }
}
