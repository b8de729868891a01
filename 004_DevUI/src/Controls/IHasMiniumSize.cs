/*
 * Reports a minimum Size through a method, so layout code can query it on demand.
 */
using System.Drawing;

namespace DevUI.Controls
{
    public interface IHasMiniumSize
    { 
        Size GetMinimumSize();
    }
}
