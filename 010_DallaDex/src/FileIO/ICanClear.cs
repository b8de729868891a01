using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.ExceptionHandling;
using NorleRo.IO;
using NorleRo.Serializing;
using Serilog;
using NorleRo.Interfaces;

namespace DallaDex.FileIO
{
    /// <summary>
    /// Something whose contents can be cleared.
    /// </summary>
    public interface ICanClear
    {
        void Clear();
    }
}
