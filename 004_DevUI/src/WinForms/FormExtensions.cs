/*
 * Extensions that show a form and run setup once its window handle exists.
 */
using DevUI.Controls;
using System;
using System.Windows.Forms;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace DevUI.WinForms
{
    public static class FormExtensions
    {
        public static void Show(this System.Windows.Forms.Form self, Action OnHandleCreated)
        {
            self.InvokeOnHandleCreated(OnHandleCreated);
            self.Show();
        }

        public static void Show(this Form self, Getter<IDisposable> OnHandleCreated)
        {
            // Starts as a no-op, so closing before the handle exists disposes nothing; the
            // callback's result replaces it and is disposed on FormClosing.
            IDisposable disposable = Disposables.DoNothing;
            self.InvokeOnHandleCreated(() => disposable = OnHandleCreated());

            self.FormClosing += (ss, ee) =>
                {
                    disposable.Dispose();
                };

            // Without a running main form, this blocks in ShowDialog until the form closes.
            if (!DevUI.FormBuilders.ApplicationForm.MainIsRunning)
            {
                self.ShowDialog();
                return;
            }

            self.Show();
        }
    }
}
