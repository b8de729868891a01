/*
 * Holds WinForms behaviours for a list box, a progress bar and a rich text box. The list box keeps
 * three views of one entry list that Set rebuilds together: the entries, a row-index-to-entry
 * lookup for clicks, and the names shown as rows. Mouse clicks and Select both push entries to
 * Clicked, and SelectionVisible decides whether the control may show a highlighted row at all. The
 * progress bar reports each position to ProgressChanged as a percent.
 */
using DevUI.Controls;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using System.Linq;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using System.Windows.Forms;

namespace DevUI.WinForms
{
    /// <summary>
    /// Wraps a ListBox; rows are bound by DataSource from the entry list that Set fills and
    /// Add/Remove change; Select matches entries by ID.
    /// </summary>
    public class ListBoxBehaviour : ControlBehaviourBase, IListBox
    {
        /// <summary>
        /// Backing value of SelectionVisible; it also gates setting SelectedIndex in mouseClick and
        /// selecteIndex, and selectionChangd clears any selection while it is false.
        /// </summary>
        private bool _visible;

        public bool SelectionVisible
        {
            get
            {
                return _visible;
            }
            set
            {
                // Returning early skips a needless marshaled call when the value has not changed.
                if (value == _visible)
                {
                    return;
                }

                _visible = value;
                Invoke(() =>
                {
                    listBox.SelectionMode = _visible ? SelectionMode.One : SelectionMode.None;
                });
            }
        }

        private readonly ListBox listBox;

        private List<IEntry> items = [];
        /// <summary>
        /// Starts as DeviceConfigEntry.Empty rather than null, so Select can always compare IDs
        /// against it.
        /// </summary>
        private IEntry currentlySelected = DeviceConfigEntry.Empty;
        private Subject<IEntry> clicked = new();
        /// <summary>
        /// Rebuilt by Set; keys are row positions, so a click's row index maps straight to its
        /// entry.
        /// </summary>
        private Dictionary<int, IEntry> rowLookup = [];

        private List<string> rows = [];
        /// <summary>
        /// Holds the subscription made by SetBinding so that the next SetBinding can dispose it
        /// first.
        /// </summary>
        private IDisposable currentBinding = Disposables.DoNothing;

        public ListBoxBehaviour(ListBox control) : base(control)
        {
            listBox = control;
            // _visible starts false, so this passes the equality check and switches the control to
            // SelectionMode.One.
            SelectionVisible = true;
            listBox.SelectedIndexChanged += selectionChangd;
            listBox.MouseClick += mouseClick;
        }

        private void selectionChangd(object? sender, EventArgs e)
        {
            // While selection is hidden, any selection the control makes is undone at once by
            // setting the index to -1.
            if (!_visible)
            {
                Invoke(() =>
                {
                    listBox.SelectedIndex = -1;
                });

            }
        }

        public void Refresh()
        {
            Invoke(() =>
            {
                // Clearing DataSource first makes the control drop its old binding before it binds
                // the new rows list.
                listBox.DataSource = null;
                listBox.DataSource = rows;
            });
        }


        private void mouseClick(object? sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 when no row lies under the pointer; -1 is never a key in
            // rowLookup, so clicks on empty space do nothing.
            int row = listBox.IndexFromPoint(e.X, e.Y);

            if (rowLookup.ContainsKey(row))
            {
                // A click publishes the entry even if it is already selected, and it does not
                // update currentlySelected the way Select does.
                clicked.OnNext(rowLookup[row]);
                if (_visible)
                {
                    listBox.SelectedIndex = row;
                }
            }
        }

        public IObservable<IEntry> Clicked => clicked;

        public void Add(IEntry entry)
        {
            // Every change goes through Set, which copies the list and rebuilds the lookup and the
            // row names.
            items.Add(entry);
            Set(items);
        }

        public void Remove(IEntry entry)
        {
            items.RemoveID(entry);
            Set(items);

            // When the removed entry was the current one, the first remaining entry is selected;
            // if the list is now empty, nothing happens.
            if (entry.ID == currentlySelected.ID)
            {
                selectFirst();
            }
        }

        private void selectFirst()
        {
            if (items.Count > 0)
            {
                Select(items.First());
            }
        }

        private void select(int index)
        {
        }

        /// <summary>
        /// Null items and empty lists are ignored. Clicked fires only when the found entry's ID
        /// differs from the current one, but selecteIndex runs either way; an item not in the list
        /// gives -1, which clears the highlighted row without changing currentlySelected.
        /// </summary>
        public void Select(IEntry item)
        {
            if (item != null)
            {
                if (items.Count > 0)
                {
                    int found = items.IndexOfID(item);

                    if (found >= 0)
                    {
                        if (currentlySelected.ID != item.ID)
                        {
                            currentlySelected = item;
                            clicked.OnNext(currentlySelected);
                        }
                    }
                    selecteIndex(found);
                }
            }
        }

        private void selecteIndex(int index)
        {
            Invoke(() =>
            {
                // The index is applied only when the bound rows match the entry list in count, so
                // it points at the same entry.
                if (_visible && listBox.Items.Count == items.Count)
                {
                    listBox.SelectedIndex = index;
                }
            });
        }

        public void Set(IEnumerable<IEntry> args)
        {
            items = args.ToList();
            // The key lambda increments row on each call, so entries A, B, C are keyed 0, 1, 2
            // when the selector is called once per entry in list order.
            int row = 0;
            rowLookup = items.AsDictionary(_ => row++, i => i);

            // The names come from the same list, so row keys and names line up.
            rows = items.Select(e => e.Name).ToList();
            Refresh();
        }

        public void Update(IEntry entry, string name)
        {

        }

        public void SetBinding(IEnumerable<IEntry> content, Action<IEntry> selected)
        {
            // Disposing first ensures only the latest selected callback receives clicks; the
            // subscription is made after Set, once the new rows are in place.
            currentBinding.Dispose();
            Set(content);
            currentBinding = Clicked.Subscribe(selected);
        }
    }

    /// <summary>
    /// Drives a ProgressBar; positions are clamped to the total, and subscribers to ProgressChanged
    /// get each one as a percent.
    /// </summary>
    public class ProgressBarBehaviour : ControlBehaviourBase, IProgressBar
    {
        private readonly ProgressBar pBar;
        public IObservable<int> ProgressChanged => precent;
        private Subject<int> precent = new();

        public ProgressBarBehaviour(ProgressBar pBar) : base(pBar)
        {
            this.pBar = pBar;

        }

        /// <summary>
        /// Calls InvokeOrCallOrWhatever on the bar directly rather than going through the inherited
        /// Invoke.
        /// </summary>
        private void invoke(Action action)
        {
            pBar.InvokeOrCallOrWhatever(action);
        }

        public void Finish()
        {
        }

        public void SetPercent(int percent)
        {
            SetPosition(percent, 100);
        }

        public void SetPosition(int current, int total)
        {
            Invoke(() =>
            {
                // current is clamped so that 12 of 10 shows as 10 of 10; the percent line applies
                // Math.Min again because the marshaled action may not have run yet.
                if (current > total)
                {
                    current = total;
                }
                // Maximum is set before Value, so a value that fits the new maximum is not checked
                // against the old one.
                pBar.Maximum = total;
                pBar.Value = current;
            });
            // Subscribers get the position as a percent of the total, e.g. 3 of 10 as 30.
            precent.OnNext(total > 0 ? Math.Min(current, total) * 100 / total : 0);
        }

        public void SetProgress(ICompletable completableProgress)
        {
            // The bar shows a marquee until the completable reports completion, and then
            // StopMarquee returns it to blocks at 0 percent.
            StartMaquee();
            completableProgress.OnCompleted(StopMarquee);
        }

        public void SetProgress(NorleRo.Classes.Progress progress)
        {
            invoke(() =>
            {
                if (pBar.Style != ProgressBarStyle.Blocks)
                {
                    pBar.Style = ProgressBarStyle.Blocks;
                }

                // The maximum is the range length End − Start, so the value is Current measured
                // from Start.
                SetPosition(progress.Current - progress.Start, progress.End - progress.Start);
            });
        }

        /// <summary>
        /// Shows the step out of the total, e.g. 3 of 10.
        /// </summary>
        public void SetProgress(NorleRo.Classes.ProgressTotal progress) => SetPosition(progress.Value, progress.Total);

        public void StartMaquee()
        {
            invoke(() =>
            {
                pBar.Style = ProgressBarStyle.Marquee;
            });
        }

        public void StopMarquee()
        {
            invoke(() =>
            {
                pBar.Style = ProgressBarStyle.Blocks;
                // SetPercent(0) becomes SetPosition(0, 100), so subscribers are also told 0.
                SetPercent(0);
            });
        }
    }


    /// <summary>
    /// Wraps a RichTextBox that collects text: Append adds each piece on a new line and Clear
    /// empties it.
    /// </summary>
    public class RichtTextBehaviour : ControlBehaviourBase, ITextField
    {
        private const int _WM_VSCROLL = 277;
        private const int _SB_BOTTOM = 7;
        public bool ScrollToBottom { get; set; } = true;
        private readonly RichTextBox rtb;

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr LParam);

        public RichtTextBehaviour(RichTextBox rtb) : base(rtb)
        {
            this.rtb = rtb;
        }

        public void Append(string text)
        {
            // NUL characters are stripped, so "a\0b" is appended as "ab".
            text = text.Replace('\0'.ToString(), string.Empty);

            Invoke(() =>
            {
                // The newline comes before the text, so an empty box starts with a blank first
                // line.
                rtb.AppendText("\n" + text);
            });
        }

        public void Clear()
        {
            Invoke(rtb.Clear);
        }

        private void scroll()
        {
            SendMessage(rtb.Handle, _WM_VSCROLL, new IntPtr(_SB_BOTTOM), new IntPtr(0));
        }
    }
}
