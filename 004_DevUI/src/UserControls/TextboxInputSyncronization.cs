using DevUI.WinForms;
using DallaDex;
using DallaDex.FileSystem;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using static NorleRo.Reactive.ChangeableExtensions;
using static NorleRo.Reactive.ISignalExtensions;

namespace DevUI.UserControls
{
    /// <summary>
    /// Keeps a child text box mirroring a parent: while the child's text equals the parent's,
    /// parent edits are copied into the child, and clearing the child refills it from a non-empty
    /// parent. Every copy runs inside a SyncFlag lock, and all subscriptions are disposed with this
    /// object.
    /// </summary>
    public class TextboxInputSyncronization : DisposableObject
    {
        public TextboxInputSyncronization(ITextBox parent, ITextBox child)
        {
            bool inSync = true;

            var flag = new SyncFlag();

            // inSync becomes false once the child text differs from the parent, which stops
            // copying until the two match again.
            var trackSync = child.Subscribe(val => inSync = val == parent.Caption.Text);
            
            var refillWhenCleared = child.Subscribe(val =>
            {
                if (val == "" && parent.Caption != "")
                {
                    flag.Locked(() => child.SetCaption(parent.Caption));
                }
            });

            var doSync = parent.Subscribe(val =>
            {
                if (inSync)
                {
                    flag.Locked(() => child.SetCaption(val));
                }
            });

            Disposables.Collect(trackSync, refillWhenCleared, doSync).DisposeWith(this);
        }
    }
}
