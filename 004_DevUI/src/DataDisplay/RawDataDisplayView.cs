/*
 * Shows device data as raw text in one of three interpretations chosen through the panel's page
 * interpreter: page info, page field info or page sample info. The current data and the current
 * text generator are each held in a Changeable. A change to either one regenerates the text into
 * the panel's output field. DisplayDeviceData only stores the data, and ClearData stores the empty
 * data set.
 */
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using DevUI.WinForms;
using LanmeDex.Data;
using NorleRo.CleanUp;
using static DallaDex.TextGenerators.DataText.Raw;
using NorleRo.Reactive;

namespace DevUI.DataDisplay
{
    public partial class RawDataDisplayView : BaseView, IDataDisplay, IDeviceDisplay
    {
        /// <summary>
        /// Starts with the empty data set and a generator that returns an empty string, so
        /// regenerating before any choice is made yields empty text.
        /// </summary>
        Changeable<DRANOVEXDeviceData> currentData = new(DRANOVEXDeviceData.Empty);
        Changeable<textGenerator> currentInterpreter = new(_ => "");

        readonly interpreters Interpreters = new interpreters();

        public RawDataDisplayView(IRawDataDisplayPanel panel)
        {
            // Binds each visualisation to its caption; selected emits the visualisation the user
            // picks.
            IDisposable cb = panel.PageInterpreter.Bind(out var selected,
                ( visualisation.page, "Page Info" ),
                ( visualisation.entry, "Page Field Info" ),
                ( visualisation.samples, "Page Sample Info" )
            );
            // Swapping the generator raises currentInterpreter.Changed, which the refresh
            // subscription below turns into new output text.
            IDisposable update = selected.Subscribe(selected =>
            {
                currentInterpreter.Value = Interpreters.Map(selected);
            });

            // Listening to both Changed events means new data and a new choice each rewrite the
            // output, always using the current data and generator together.
            IDisposable refresh = (currentData.Changed, currentInterpreter.Changed).Subscribe(() =>
            {
                panel.Output.Caption = invokeDataText();
            });

            // All three subscriptions are released with the view.
            this.AddDisposables(cb, update, refresh);
        }


        private string invokeDataText()
        {
            return currentInterpreter.Value.Invoke(currentData.Value);
        }



        public void DisplayDeviceData(DRANOVEXDeviceData data) { currentData.Value = data; }

        public void ClearData()
        {
            DisplayDeviceData(DRANOVEXDeviceData.Empty);
        }

        enum visualisation
        {
            page, entry, samples,
        }


        /// <summary>
        /// Matches the GenerateText method groups that Map returns.
        /// </summary>
        delegate string textGenerator(DRANOVEXDeviceData data);

        partial class interpreters
        {
            /// <summary>
            /// The text generator of the chosen visualisation.
            /// </summary>
            public textGenerator Map(visualisation choice) => choice switch
            {
                visualisation.entry => alignment.GenerateText,
                visualisation.samples => samples.GenerateText,
                _ => rawPage.GenerateText,
            };

            /// <summary>
            /// These are static generators shared by every instance of the view, with headers
            /// turned off so only the data text is produced. Map sends visualisation.page, and any
            /// value that is not entry or samples, to rawPage.
            /// </summary>
            static PageAndEntries rawPage = new PageAndEntries()
            {
                GenerateHeader = false,
            };
            static Fields alignment = new Fields()
            {
                GenerateHeader = false,
            };
            static Samples samples = new Samples()
            {
                GenerateHeader = false,
            };
        }
    }
}
