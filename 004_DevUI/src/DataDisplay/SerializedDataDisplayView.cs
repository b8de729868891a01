/*
 * A view for serialized device data that binds a table to the panel's content table and builds a
 * header-less text display over the panel's text field. It switches the panel between plain-text
 * and table mode on the plain-text flag. Each time the Samples checkbox emits, it reruns the
 * current DataDisplay delegate with that samples flag. DisplayDeviceData builds a display delegate
 * and awaits it with the current Samples check state, and ClearData sends the empty data set the
 * same way.
 */
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using DevUI.WinForms;
using System.Resources;
using System.Threading.Channels;
using DallaDex.Classes;
using LanmeDex.Data;
using NorleRo.CleanUp;

namespace DevUI.DataDisplay
{
    public class SerializedDataDisplayView : BaseView, IDataDisplay, IDeviceDisplay
    {
        /// <summary>
        /// This static generator, with the header enabled, is shared by all instances of the view.
        /// </summary>
        static DataTextGenerator plainTextGenerator = new DataTextGenerator
        { GenerateHeader = true };
        ITableBinding tableHandle;
        readonly ISerializedDataDisplayPanel panel;

        delegate Task displayData(bool samples);
        /// <summary>
        /// Starts as an already-completed no-op, so a Samples change before any data arrives has
        /// nothing to wait for.
        /// </summary>
        displayData DataDisplay = _ => Task.CompletedTask;
        /// <summary>
        /// While true, enableHeaderSelect ignores requests to enable.
        /// </summary>
        bool headerIsEnabled = false;

        public SerializedDataDisplayView(ISerializedDataDisplayPanel panel)
        {
            this.panel = panel;
            tableHandle = panel.Content.Table.BindTable(new DataGridDefinition(), "Serialized Data");

            DataTextGenerator textGen = new DataTextGenerator
            { GenerateHeader = false };
            TextDataDisplay textDisplay = new TextDataDisplay(textGen, panel.Content.Text);

            panel.PlainText.Subscribe(showPlain =>
            {
                if (showPlain)
                    panel.Display.OnPlainText();
                else
                    panel.Display.OnTableView();
            });

            // The lambda reads the DataDisplay field at each emission, so it always runs whichever
            // delegate is current at that moment.
            panel.Structure.Samples.Subscribe(async samples =>
            {
                await DataDisplay(samples);
            }).DisposeWith(this);
        }

        /// <summary>
        /// Enabling, unless already enabled, checks Samples and unchecks Header; disabling unchecks
        /// both. For example, with enable true and headerIsEnabled true, it returns before touching
        /// the panel, while enable false always runs.
        /// </summary>
        private void enableHeaderSelect(bool enable)
        {
            if (enable && headerIsEnabled)
            {
                return;
            }

            panel.Structure.EnableSelection(enable);

            if (enable)
            {
                panel.Structure.Samples.SetChecked(true);
                panel.Structure.Header.SetChecked(false);
            }
            else
            {
                panel.Structure.Samples.SetChecked(false);
                panel.Structure.Header.SetChecked(false);
            }
        }


        /// <summary>
        /// Because the method is async void, callers get no task to await. The Samples check state
        /// is read once, at the moment of the call.
        /// </summary>
        public async void DisplayDeviceData(DRANOVEXDeviceData data)
        {
            displayData display = doSamples => Task.Run(() =>
                {
                });
            await display(panel.Structure.Samples.IsChecked);
        }

        public void ClearData()
        {
            DisplayDeviceData(DRANOVEXDeviceData.Empty);
        }


        /// <summary>
        /// Ties whether the structure selection is enabled to whether the data carries samples.
        /// </summary>
        class checkBoxes
        {
            readonly ISerializedDataDisplayPanel panel;

            public void HasSamples(bool hasSamples)
            {
                panel.Structure.EnableSelection(hasSamples);
            }

            public checkBoxes(ISerializedDataDisplayPanel panel)
            {
                this.panel = panel;
            }
        }

        /// <summary>
        /// Font is read inside the closure each time data is shown, so a Font set by the object
        /// initializer applies. ClearData blanks the field without calling the generator.
        /// </summary>
        protected class TextDataDisplay : IDataDisplay, IDeviceDisplay
        {
            readonly ITextField target;
            Action<DRANOVEXDeviceData> display = _ => { };
            public FontFormat Font { get; init; }


            public TextDataDisplay(TextGenerator<DRANOVEXDeviceData> generator, ITextField target)
            {
                this.target = target;

                display = data =>
                {
                    string text = generator.GenerateText(data);
                    target.Caption = Font is null? text : text.Formatted(Font);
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
