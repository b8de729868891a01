/*
 * Shows one control in a topmost, parent-centred SingleControlForm for manual tests. Every Show
 * overload ends in the Func overload, which hands SingleControlForm.Show a callback invoking
 * onHandleCreated on the panel; Action overloads wrap theirs to return Disposables.DoNothing. The
 * TControl,TView overloads build the control with its parameterless constructor and then a TView
 * around it.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DevUI.Controls.Forms;
using DevUI.WinForms;
using DevUI.UserControls;
using NorleRo.Linq;

namespace DevUI.Testing {
	public static class TestForms {
		public static void Show<TControl>(TControl panel,Action<TControl> onHandleCreated,string title="") where TControl : Control {
			Show(panel,
				_ => {
					onHandleCreated(panel);
					return NorleRo.CleanUp.Disposables.DoNothing;
				}, 
				title);
		}
		
		public static void Show<TControl>(Action<TControl> onHandleCreated,string title="") where TControl : Control {
			var panel = (TControl)Activator.CreateInstance(typeof(TControl));
			Show(panel,
			     _ => {
				     onHandleCreated(panel);
				     return NorleRo.CleanUp.Disposables.DoNothing;
			     }, 
			     title);
		}
		
		
		public static void Show<TControl,TView>(string title="")
			where TControl : Control
			where TView : BaseView {
			var panel = (TControl)Activator.CreateInstance(typeof(TControl));
			
			Show(panel, 
			     panel => {
				     // TView needs a constructor that takes just the control; the view is not
				     // kept.
				     var view= Activator.CreateInstance(typeof(TView),panel);
			     },
				title);
		}
		
		
		
		public static void Show<TControl,TView>(params object[] args)
			where TControl : Control
			where TView : BaseView {
			var panel = (TControl)Activator.CreateInstance(typeof(TControl));
			
			Show(panel, 
				panel => {
					var inner_args = args.ToList();
					// The panel is appended after the caller's arguments, so Show<P,V>(service)
					// constructs V(service, panel).
					inner_args.Add(panel);
					
					var view= Activator.CreateInstance(typeof(TView),inner_args.ToArray());
				},
				"");
		}
		
		public static void Show<TControl>(
			TControl panel,
			Func<TControl, IDisposable> onHandleCreated,
			string title = "") where TControl : Control {
			// An empty title falls back to the control's own Text.
			var form = new SingleControlForm(panel) {
				Text          = title != "" ? title : panel.Text,
				TopMost       = true,
				StartPosition = FormStartPosition.CenterParent
			};
			form.Show(() =>
				onHandleCreated(panel)
			);
		}
		
		
		
		
		
		
		/// <summary>
		/// No title is passed, so the form shows the button caption as its title.
		/// </summary>
		public static void Button(string caption, Action onClick) => Show(
			new Button {
				Text = caption,
				Size = new System.Drawing.Size(200,100)
			},
			btn => btn.AsInterface().OnClick(
				onClick
			)
		);

		public static void OpenPanel(Control panel, string title = "") {
			var form = new SingleControlForm(panel) {
				Text          = title != "" ? title : panel.Text,
				TopMost       = true,
				StartPosition = FormStartPosition.CenterParent
			};
			form.Show();
		}

		/// <summary>
		/// The returned 300x300 panel hands each dropped path to ondrop in turn.
		/// </summary>
		public static void DragAndDropForm(Action<string> ondrop) {
			WindowForm.OpenSTA(() => {
				var container = new System.Windows.Forms.Panel();
				container.AllowDragAndDrop(
					iter => iter.ForEach(ondrop)
				);
				container.Size = new System.Drawing.Size(300, 300);
			
				return container;
			});

		}
		
		

	}
}
