/*
 * A composite module that also carries a MainComponent string.
 */
using NorleRo.Classes;

namespace Fronend.Modules;

public class MainModule : AppModule.Composite
{
    public string MainComponent { get; set; }
}
