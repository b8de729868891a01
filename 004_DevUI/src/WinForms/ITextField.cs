/*
 * Label that can be cleared and appended to, with a flag for scrolling to the bottom.
 */
using NorleRo.Reactive;
using NorleRo.CleanUp;

namespace DevUI.WinForms
{
    public interface ITextField : ILabel
    {
        void Clear();
        bool ScrollToBottom { get; set;  }
        void Append(string text);
    }
}
