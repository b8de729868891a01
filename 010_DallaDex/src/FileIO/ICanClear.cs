/*
 * A one-method contract for objects whose contents can be cleared.
 */
using NorleRo.Classes;
using NorleRo.Reactive;
using Serilog;
using NorleRo.Interfaces;

namespace DallaDex.FileIO
{
    public interface ICanClear
    {
        void Clear();
    }
}
