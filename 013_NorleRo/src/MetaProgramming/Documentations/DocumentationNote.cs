namespace NorleRo.MetaProgramming.Documentations
{
    public partial class DocumentationNote
    {
        /// <summary>
        /// Marks a type whose static members the documentation interpreter reads.
        /// </summary>
        public interface Marker
        {
        }
    }
}
