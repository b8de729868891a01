/*
 * Per-file conversion step that HTMLConverterControl calls; Convert has an empty body.
 */
using System;

namespace DevUI.HTML_Converter {
	public class HTMLConverter {
		public void Convert(string inputPath, string outputPath) {
		}
	}
}
