/*
 * Ties a LinkLabel to a link string: SetLink stores it, shows it as the tooltip, and uses it as
 * the caption unless another caption is given.
 */
using DevUI.Controls;
using DevUI.Formating;
using System.Reactive.Disposables;
using System.Security.Policy;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Logging;
using NorleRo.Threading;

namespace DevUI.WinForms
{
    public class LinkLabelBehaviour : ControlBehaviourBase, ILinkLabel
    {
        private readonly LinkLabel ll;
        public string Link { get; private set; }

        public LinkLabelBehaviour(LinkLabel ll) : base(ll)
        {
            this.ll = ll;
        }

        public void SetLink(string link, string caption = "")
        {
            SetTooltip(() => link);
            Link = link;

            // Only the default empty string falls back to the link, so SetLink("x") shows "x"
            // while SetLink("x", "Docs") shows "Docs".
            if (caption != "")
            {
                Caption = caption;
            }
            else
            {
                Caption = link;
            }
        }
    }
}
