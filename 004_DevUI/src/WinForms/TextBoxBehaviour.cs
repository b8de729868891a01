/*
 * Wraps a TextBox and turns key presses into two streams. Each key code goes into textboxStream on
 * a pool thread; Enter and Escape push the current caption to Input at once and then emit Confirm
 * or Abort on ControlInput, while any key also pushes the caption after Throttle passes without
 * another key. Setting Caption writes both the control caption and Input, and SetCaption_NoEvent
 * does the same through Set_NoEvent.
 */
using DevUI.Controls;
using DevUI.Formating;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
	public class TextBoxBehaviour : ControlBehaviourBase, ITextBox
	{
		public new FormatedString Caption
		{
			get => baseCaption;
			set
			{
				baseCaption = value;
				input.Value = value;
			}
		}

		private Changeable<string> input;

		private FormatedString baseCaption
		{
			get => base.Caption;
			set => base.Caption = value;
		}

		public ICanChange<string> Input => input;

		public IObservable<InputAction> ControlInput { get; }
		public TimeSpan Throttle { get; init; } = TimeSpan.FromMilliseconds(100);
        private readonly TextBox textbox;
        private Subject<Keys> textboxStream = new();

		private delegate (bool doConfirm, InputAction action) ConfirmationCheck<TCheck>(TCheck val);

		private ConfirmationCheck<Keys> defaultCheck = key =>
		{
			return key switch
			{
				Keys.Enter => (true, InputAction.Confirm),
				Keys.Escape => (true, InputAction.Abort),

				_ => (false, InputAction.Confirm)
			};
		};

		public TextBoxBehaviour(TextBox textbox) : base(textbox)
		{
			input = new(textbox.Text);
			textbox.KeyDown += (ss, ee) =>
			{
				// Task.Run moves the key handling off the UI thread, so both subscriptions below
				// run on pool threads.
				Task.Run(() =>
				{
					textboxStream.OnNext(ee.KeyCode);
				});
			};

			ControlInput = new Subject<InputAction>().GetOnNext(out var setControlInput);

			Action pushInput = () =>
			{
				// The caption is pushed only when its text differs from Input's value, so an
				// unchanged text is not set again.
				if (Caption.Text != input.Value)
				{
					input.Set(Caption);
				}
			};
			// Delete passes this filter, but defaultCheck returns doConfirm false for it, so it
			// produces no action.
			textboxStream.Where(isSpecialType)
				.Subscribe(key =>
				{
					var check = defaultCheck(key);
					if (check.doConfirm)
					{
						pushInput.Invoke();
						setControlInput.Invoke(check.action);
					}
				});
			// Each key restarts the Throttle timer, so with the default 100 ms, typing "abc"
			// quickly pushes once, 100 ms after "c".
			textboxStream.Throttle(_ => Observable.Timer(Throttle)).Subscribe(_ =>
			{
				pushInput.Invoke();
			});
			this.textbox = textbox;
		}
		private bool isSpecialType(Keys key)
		{
			return key switch
			{
				Keys.Escape => true,
				Keys.Enter => true,
				Keys.Delete => true,

				_ => false
			};
		}

		public void SetCaption_NoEvent(FormatedString caption)
		{
			baseCaption = caption;
			input.Set_NoEvent(caption);
		}

		public void SelectText()
		{
			Invoke(() =>
			{
				textbox.SelectionStart = 0;
				textbox.SelectionLength = textbox.Text.Length;
			});
		}
		public void Focus()
		{
			Invoke(() =>
			{
				textbox.Focus();
			});
		}



	}
}
