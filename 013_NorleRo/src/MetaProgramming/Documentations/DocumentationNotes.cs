/*
 * Declares Marker-derived contracts requiring implementers to expose a static description string
 * or a static DocumentPrinter.
 */
namespace NorleRo.MetaProgramming.Documentations
{

    public partial class DocumentationNote
    {
        public interface Document : Marker
        {
            static abstract string Description { get; }
        }
        public interface Printer : Marker
        {
            static abstract DocumentPrinter Print { get; }
        }

    }


}
