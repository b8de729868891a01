/*
 * Single-call contract for asking the host to close.
 */
using NorleRo.CleanUp;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Scrappers;

namespace NorleRo.Frontend;

public interface IHostControl
{
    void CloseHost();
}
