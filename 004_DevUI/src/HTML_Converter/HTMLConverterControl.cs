/*
 * Turns dropped paths into HTMLFileEntry lists and either publishes them on Entries or converts
 * them to PDF in the background, choosing by the panel's AutoConvert and PreConvert check boxes.
 * setPanelAndView must run first, since the conversion paths use panel and view. Entries is an Rx
 * Subject, so subscribers see only lists pushed after they subscribe.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using DevUI.GUI_Elements;
using DallaDex;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DevUI.HTML_Converter {
	public class HTMLConverterControl {
		
		private Subject<List<HTMLFileEntry>> source = new Subject<List<HTMLFileEntry>>();
		public IObservable<List<HTMLFileEntry>>Entries => source;
		private HTMLConverter converter = new HTMLConverter();
		private IConvertPanel panel;
		private HTMLConvertView view;
		private IDGenerator idGen = new IDGenerator();

		/// <summary>
		/// With AutoConvert checked, paths that have an extension are converted directly; if none
		/// has one, AutoConvert is cleared and the call repeats through the folder branch. There,
		/// extensionless paths are walked as folders, and an .html search that finds nothing is
		/// retried once for .pdf; .pdf results are always published, never batch-converted.
		/// </summary>
		internal void ParseFiles(IEnumerable<string> files,string extension=".html") {
			
			var is_pre_convert = panel?.AutoConvert.IsChecked ?? false;

			if(is_pre_convert) {
				var finalResult = files.
					Where(f => Path.HasExtension(f)).
					Select(f => this.convertToEntry(f)).
					ToList();
				if(finalResult.Count() == 0) {
					panel.AutoConvert.IsChecked = false;
					this.ParseFiles(files, ".html");
				} else
					this.Convert(finalResult);
			}else {
			var	Files = new List<String>();
				files.
					Where(f => !Path.HasExtension(f)).
					Select(f => parseDirectory(f,extension)).
					ForEach(f => Files.AddRange(f));

			if(Files.Count() == 0 && extension != ".pdf"){
				this.ParseFiles(files, ".pdf");
					return;
				}

			var entries    = Files.Select(f => convertToEntry(f));

			if(panel.PreConvert.IsChecked && extension ==".html" )
					this.batchConvert(entries.ToList());
				else
					source.OnNext(entries.ToList());
			}
		}
     /// <summary>
     /// Outputs go to Desktop\PDFConvert\&lt;outerName&gt;\&lt;Name&gt;.pdf, and ones that already
     /// exist are skipped. ContinueWith runs even if the parallel work faulted, so StopProcess is
     /// still reached.
     /// </summary>
     private void batchConvert(List<HTMLFileEntry> files) {
	     view.StartProcess();
	     var baseDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

	     Task.Run(() => files.AsParallel().ForEach(f => {
		     var outerName   = PathHelper.PathToList(f.FilePath).LastTake(2).First();
		     var outerFolder = $"{baseDir}\\PDFConvert\\{outerName}";

		     PathHelper.CreateMissingDirectories(outerFolder);

		     outerFolder += $"\\{f.Name}.pdf";

		     if(!File.Exists(outerFolder))
			     this.converter.Convert(f.FilePath, outerFolder);
	     })).ContinueWith(h => {
		     this.view.StopProcess();

		     Process.Start("explorer.exe", baseDir);
	     });
     }
		public void Convert(List<HTMLFileEntry> files) {
			view.StartProcess();

			var baseDir = createDirectory();

			Task.Run( () => files.AsParallel().ForEach(f => {
				var outputFile = $"{baseDir}\\{f.Name}.pdf";
				// Inputs ending in .pdf (case-sensitive match) are copied unchanged; other files
				// go through the converter.
				if (Path.GetExtension(f.FilePath) == ".pdf")
					File.Copy(f.FilePath, outputFile);
				else
					 converter.Convert(f.FilePath, outputFile);
			})).ContinueWith(h => {
				view.StopProcess();

				Process.Start("explorer.exe", baseDir);
			});



		}

		private string createDirectory() {
			// GetTempPath ends with a separator, so appending the random name's stem makes a fresh
			// folder directly under temp.
			var innerDir = Path.GetTempPath()+Path.GetFileNameWithoutExtension(Path.GetRandomFileName());

			PathHelper.CreateMissingDirectories(innerDir);
			return innerDir;
		}

		/// <summary>
		/// Depth-first: a folder's own matches come before its subfolders'; the extension is
		/// lowercased before comparing, so .HTML matches .html.
		/// </summary>
		private List<String> parseDirectory(String directory,String extension=".html") {
			Func<string,List<string>> listFiles = (a) =>
				Directory.GetFiles(a).
				Where(f => Path.GetExtension(f).ToLower() == extension).
				ToList();

			var files = listFiles(directory);
			Directory.GetDirectories(directory).
				ForEach(d => files.AddRange(parseDirectory(d,extension)));

			return files;
		}

		public void setPanelAndView(IConvertPanel convertPanel,HTMLConvertView view) {
			this.panel = convertPanel;
			this.view  = view;
		}
		public HTMLFileEntry convertToEntry(string filePath) {
			return new HTMLFileEntry(idGen.Next, filePath);
		
		}
		
		/// <summary>
		/// Reads only the top level of directoryPath and publishes the list even when it is empty.
		/// </summary>
		public void ParseDirectory(string directoryPath) {
			var htmlFileInfos = Directory.GetFiles(directoryPath)
			                             .Where(f => string.Equals(Path.GetExtension(f), ".html", StringComparison.OrdinalIgnoreCase));
			

		var htmlFiles = htmlFileInfos.Select(f => this.convertToEntry(f)).ToList();

		source.OnNext(htmlFiles);

		}
	}
}
