using System;
using NorleRo.Interfaces;

namespace DevUI.Controls
{
    /// <summary>
    /// Builds a form's panel; disposing the constructor releases what it set up.
    /// </summary>
    public interface IFormConstructor : IDisposable
    {
        string FormTitle { get; }
        /// <summary>
        /// A size for the form; without one the form takes the panel's size.
        /// </summary>
        Size? FormSize => null;
        ConstructedPanel BuildPanel();
        /// <summary>
        /// Called after the form exists, so setup that needs the created form goes here.
        /// </summary>
        void OnFormCreated();
    }
}
