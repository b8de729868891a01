/*
 * Tree format whose collapse state starts empty.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace DevUI.Formating
{
    public class TreeFormatBuilder : ITreeFormatProvider
    {

		public IOptional<bool> IsCollapsed { get; set; } = Optional<bool>.Empty;
	}
}
