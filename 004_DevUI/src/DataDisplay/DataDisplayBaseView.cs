/*
 * Fans device data out to a table display and a text display, and switches the panel between
 * plain-text and table mode whenever the panel's plain-text flag emits. Each non-empty data set is
 * kept in a replay closure that a subclass can run again through Refresh. ClearData sends the
 * empty data set down the same path, so it reaches both displays but does not replace what Refresh
 * replays. Each display receives its data on its own thread-pool task.
 */
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using DevUI.WinForms;
using DevUI.Formating;
using DallaDex.Classes;
using LanmeDex.Data;
using NorleRo.CleanUp;

namespace DevUI.DataDisplay
{
    public class DataDisplayBaseView : BaseView, IDataDisplay, IDeviceDisplay
    {
        /// <summary>
        /// Either display may be null; DisplayDeviceData skips a null one instead of failing.
        /// </summary>
        protected IDataDisplay tableDisplay;
        protected IDataDisplay textDisplay;
        /// <summary>
        /// Starts as a no-op, so calling Refresh before any data has arrived does nothing.
        /// </summary>
        Action refresh = () => { };

        public DataDisplayBaseView(IDataDisplayPanelBase panel)
        {
            var cb = panel.PlainText.Subscribe(textOnly =>
            {
                if (textOnly)
                    panel.Display.OnPlainText();
                else
                    panel.Display.OnTableView();
            });

            // Ties the subscription's lifetime to this view, so the flag stops switching the panel
            // once the view is disposed.
            Disposables.Collect(cb).DisposeWith(this);
        }


        public virtual void DisplayDeviceData(DRANOVEXDeviceData data)
        {
            // Empty data is excluded, so after ClearData a Refresh shows the last real data set
            // again rather than the cleared state.
            if (!data.Equals(DRANOVEXDeviceData.Empty))
            {
                // The closure calls this method again with the same data, which reassigns an
                // equivalent closure and redisplays.
                refresh = () => DisplayDeviceData(data);
            }

            Action<IDataDisplay?> display = display =>
            {
                // Each display gets its own task, so one display's work neither delays the other
                // nor blocks the caller, and the finishing order is not fixed.
                Task.Run(() =>
                  {
                      display?.DisplayDeviceData(data);
                  });
            };


            display(tableDisplay);
            display(textDisplay);
        }

        protected void Refresh()
        {
            refresh();
        }

        public void ClearData()
        {
            DisplayDeviceData(DRANOVEXDeviceData.Empty);
        }


        protected class TextDataDisplay : IDataDisplay, IDeviceDisplay
        {
            readonly ITextField target;
            Action<DRANOVEXDeviceData> display = _ => { };
            public FontFormat Font { get; init; }

            public TextDataDisplay(TextGenerator<DRANOVEXDeviceData> generator, ITextField target)
            {
                this.target = target;

                // Font is read each time data is shown, so a Font given in the object initializer,
                // which runs after this constructor, still takes effect.
                display = data =>
                {
                    string text = generator.GenerateText(data);
                    target.Caption = Font is null ? text : text.Formatted(Font);
                };

            }

            public void DisplayDeviceData(DRANOVEXDeviceData data)
            {
                display(data);
            }

            public void ClearData()
            {
                target.Caption = "";
            }
        }
    }
}
