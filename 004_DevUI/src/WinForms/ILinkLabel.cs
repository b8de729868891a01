/*
 * Button that carries a link, set through SetLink with an optional caption.
 */
using NorleRo.Classes;

namespace DevUI.WinForms
{
    public interface ILinkLabel : IButton
    {
        void SetLink(string link, string caption = "");
        string Link { get; }
    }
}
