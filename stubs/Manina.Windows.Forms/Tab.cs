// Stand-in for the Manina.Windows.Forms tab page (not served by any registry): a panel whose Text is
// shown in its TabControl's header strip.
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    public class Tab : Panel
    {
    }
}
