using LanmeDex.Data;
using NorleRo.Linq;

namespace LanmeDex.Types
{
    /// <summary>
    /// Extension methods for fetching speific <see cref="Parameter"/> from <see cref="ParameterList"/>
    /// </summary>
    public static class ParameterListExtensions
    {
        /// <summary>
        /// Performs search for a specific <see cref="Parameter"/> in a <see cref="ParameterList"/>, by ID
        /// </summary>
        /// <param name="self"></param>
        /// <param name="id"></param>
        /// <param name="param"></param>
        /// <returns>true if retrieving the parameter was successful</returns>
        public static bool TryGet(this ParameterList self, int id, out Parameter param)
            => self.TryGet(p => p.ID == id, out param);
        /// <summary>
        /// Checks for a specific <see cref="Parameter"/> in a <see cref="ParameterList"/>, by ID
        /// </summary>
        /// <param name="self"></param>
        /// <param name="id"></param>
        /// <returns>true if the parameter was found in the list</returns>
        public static bool Contains(this ParameterList self, int id)
            => self.TryGet(id, out var _);
    }
}
