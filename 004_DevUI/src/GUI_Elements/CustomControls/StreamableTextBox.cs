/*
 * A TextBox that publishes its text as the observable Stream, driven by key releases. Character
 * and Backspace keys are filtered by the letter and alphanumeric options and throttled. Enter,
 * Escape and Delete pass at once, and Escape and Delete clear the box. Equal consecutive texts are
 * dropped, SetText values are merged in after that step, and subscribers are called on new
 * threads.
 */
using System.Windows.Forms;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.Processing;
using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Threading;

namespace DevUI.GUI_Elements.CustomControls
{
    public class StreamableTextBox : TextBox, IEmitter<string> {
        public IObservable<string> Stream { get; }
        private ISubject<string> manual = new Subject<string>();
        private System.ComponentModel.IContainer components = null;

        [Description("Throttles propagation of key presses (in ms). Minimum is 100")]
        [Category("Stream Options")]
        public int Throttle_ms { get; set; } = 10;
        [Description("Input will propagate only when letters or Enter/Escape are pressed.")]
        [Category("Stream Options")]
        public bool OnlyPropagateOnLetters { get; set; } = false;
        [Description("Input will propagate only when alphanumerics or Enter/Escape are pressed.")]
        [Category("Stream Options")]
        public bool OnlyPropagateOnAlphanumeric { get; set; } = false;

        public string LastElement => Text;

        public StreamableTextBox()  {
            InitializeComponent();

            if (!(Throttle_ms > 10))
                Throttle_ms = 10;

            var keySubject = new Subject<Keys>();
            KeyUp += (sender, e) => keySubject.OnNext(e.KeyCode);

            // The key code is cast to a char, so Keys.A (65) tests as 'A' and Keys.D1 (49) tests
            // as '1'. With neither option set, every key passes, including Enter. Enter then also
            // arrives on the unthrottled branch, and DistinctUntilChanged drops the repeated text.
            // Throttle emits only the last key after Throttle_ms of quiet, and ObserveOn returns
            // to the UI context so that Text is read there.
            Stream = keySubject.Where( key => evalChar((char)key) || key == Keys.Back)
                .Throttle(TimeSpan.FromMilliseconds(Throttle_ms))
                .ObserveOn(SynchronizationContext.Current)
                .Merge(keySubject.Where(key => key switch {
                    Keys.Enter => true,
                    Keys.Escape => true,
                    Keys.Delete => true,

                    _ => false
                }))
                .Select((key) => {
                    // The box is cleared before Text is read, so these keys emit an empty string.
                    if (key == Keys.Escape || key == Keys.Delete)
                        Text = "";

                    return Text;
                })
                .DistinctUntilChanged()
                .Merge(manual)
                .ObserveOn(NewThreadScheduler.Default);
        }

        public StreamableTextBox(IContainer container) : this() {
            container.Add(this);
        }

        private bool evalChar(char key) {
            if (OnlyPropagateOnAlphanumeric)
                return Char.IsLetterOrDigit(key);
            else if (OnlyPropagateOnLetters)
                return Char.IsLetter(key);
            else
                return true;
        }

        /// <summary>
        /// Text is left unchanged, and the value enters after DistinctUntilChanged, so it is always
        /// emitted.
        /// </summary>
        public void SetText(string text) => manual.OnNext(text);

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() => this.components = new System.ComponentModel.Container();
    }
}
