/*
 * Builds a DateTime filter from a date string; the returned filter rejects every date.
 */
using System;
using System.Collections.Generic;

namespace DevUI.HTML_Converter {
	public class DateTimeParser {
		private List<int> parseSingleDate(string date) {
			return new List<int>();
		}

		public Func<DateTime, bool> generateDateFilter(string dates) {
			return (DateTime date) => false;
		}
	}
}
