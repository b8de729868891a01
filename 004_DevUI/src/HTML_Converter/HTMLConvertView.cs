/*
 * Connects a conversion panel to an HTMLConverterControl: picking a folder makes the control parse
 * it, each entry list the control publishes is stored and shown in the table as month.year and
 * name, and the convert button hands entries back for conversion. StartProcess and StopProcess
 * show and hide the progress bar.
 */
using Aga.Controls.Tree;
using DevUI.Forms;
using DevUI.UserControls;
using DevUI.UserControls.ReadData;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using DallaDex;
using NorleRo.Generics;

namespace DevUI.HTML_Converter {
    public class HTMLConvertView : BaseView {
        private readonly IConvertPanel panel;
        private readonly HTMLConverterControl control;

        public string OutputFolder{ get; set; } = "";
        private List<HTMLFileEntry> currentEntries = new();
        private List<string> currentKeywords = new();
        private DateTimeParser dtParser = new();
        private Func<DateTime, bool> dateFilter = (dt) => true;
        private List<HTMLFileEntry> selectedEntries = new();

        public HTMLConvertView(IConvertPanel panel, HTMLConverterControl control) {
            this.panel = panel;
            this.control = control;
            panel.SourceDirectory.SetLink(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Desktop");
            panel.SourceDirectory.OnClickHandler = async () => {
                string directoryPath = await DialogForms.OpenFolderDialog("Select Output Folder", panel.SourceDirectory.Link);
                if (directoryPath != "") {
                    panel.SourceDirectory.SetLink(directoryPath,PathHelper.Shorten(directoryPath, 1, true));
                }
                // The link only changes for a non-empty path, while ParseDirectory gets the path
                // in either case.
                control.ParseDirectory(directoryPath);
            };
            // Do stores each published list in currentEntries before bindEntries draws it, so the
            // convert button and filtering use the latest list.
            control.Entries.Do(e => currentEntries = e).Subscribe(bindEntries);
            panel.ConvertButton.OnClickHandler = () => {
                // A non-empty filtered selection wins; otherwise all current entries are
                // converted, and nothing happens when both are empty.
                if (selectedEntries.Count() != 0) control.Convert(selectedEntries);
                else if (currentEntries.Count() != 0) control.Convert(currentEntries);
            };
        }

        private void bindResults() {
            // Keeps entries whose lowercased name contains every keyword and whose date passes
            // dateFilter; with no keywords and the default filter, every entry stays.
            selectedEntries = currentEntries
                .Where(e => currentKeywords.All(k => e.Name.ToLower().Contains(k)))
                .Where(e => dateFilter(e.Date.Value)).ToList();
            bindEntries(selectedEntries);
        }
        internal void StartProcess() {
            panel.ProgressBarHider.Show();
        }
        internal void StopProcess() {
            panel.ProgressBarHider.Hide();
        }
        private void bindEntries(List<HTMLFileEntry> entries) {
            TableDataBinding source = new TableDataBinding(new() { "Datum", "Datei"});
            source.AddRows(entries.Select(e => new List<string>() { e.Date.Value.ToString("MM.yy"), e.Name }));
            panel.Table.SetBinding(source);
        }
    }
}
