using NorleRo.Interfaces;

namespace DallaDex.Communication.Data
{
    /// <summary>
    /// Tracks volatile and FF (empty) value sectors.
    /// </summary>
    public class ValidationTracker
    {
        /// <summary>
        /// Sectors with missing/corrupted data.
        /// </summary>
        public Selection VolatileSectors { get; set; } = new(Array.Empty<int>());

        /// <summary>
        /// Sectors without data startin at 00.00.0000.
        /// </summary>
        public Selection EmptySectors { get; set; } = new(Array.Empty<int>());
    }
}
