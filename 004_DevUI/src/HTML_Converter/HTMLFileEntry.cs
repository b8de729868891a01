/*
 * One file's row: keeps the path, names it by file stem (C:\docs\report.html gives report), and
 * Date starts empty.
 */
using System;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace DevUI.HTML_Converter {
	public class HTMLFileEntry:DeviceConfigEntry {
		public string FilePath { get; set;}
		public IOptional<DateTime>Date { get; set;} = Optional<DateTime>.Empty;

		public HTMLFileEntry(int id, string path) :base(id,"") {
			this.FilePath = path;
			this.Name     = System.IO.Path.GetFileNameWithoutExtension(this.FilePath);
		}
	}
}
