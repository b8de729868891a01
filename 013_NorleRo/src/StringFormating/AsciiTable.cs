/*
 * Renders rows of strings as a fixed-width text table. ASCII_Table first measures every column:
 * header length plus shortest and longest cell, via getMinMax and spacing. GenerateTable then pads
 * each header and cell to that width, optionally with a leading "No." row-number column and a dash
 * line under the header. Rows are enumerated once for measuring and again for printing, so the
 * sequence must yield the same data both times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Types.Integer;

namespace NorleRo.StringFormating
{
	public class Table
	{
		public string[]                   Headers;
		public IEnumerable<string[]>      Rows;

		/// <summary>
		/// Returns a factory that fixes the headers and applies rowSelector afresh to each input it
		/// is called with.
		/// </summary>
		public Func<TInput,Table> Generate<TInput>(
			string[] headers,
			Func<TInput,IEnumerable<string[]>> rowSelector
			)  => input => new Table
			{
				   Headers = headers
				 , Rows    = rowSelector(input)
			};
	}

	public static class AsciiTableExtensions
	{
		public static string PrintTable<T>(this RowDelegate<T> self, IEnumerable<string> headers, IEnumerable<T> rows)
		{
			return ASCII_Table.Generate(
				 headers
				, rows.Select(r => self(r))
				);
		}

		public static IEnumerable<string[]> AsStringRow<T>(this IEnumerable<T> self, Func<T, string[]> converter)
		{
			return self.Select(converter);
		}

		public static string GenerateTable(this IEnumerable<string[]> self, string[] header=null)
		{
			return (header != null) ? ( new ASCII_Table(header,self) ).GenerateTable()
									: ( new ASCII_Table(self) ).GenerateTable()
									;
		}
	}

	public class ASCII_Table 
	{
		public static string Generate(IEnumerable<string> headers, IEnumerable<IEnumerable<string>> rows)
		{
			return new ASCII_Table(headers, rows).GenerateTable();
		}

		
		private readonly IEnumerable<string>                headers;
		private readonly IEnumerable<IEnumerable<string>>   rows;
		private          int                                columnCount;

		public string                                       ColumnSeperator  { get;set; } = "  ";
		public char                                         HeaderSeperator  { get;set; } = '-';
		public bool                                         ShowRowNumber    { get; set; } = true;
		private bool ShowHeader = true;

		public ASCII_Table(IEnumerable<string> headers, IEnumerable<IEnumerable<string>> rows)
		{
			this.headers      = headers;
			this.rows         = rows;

			// The header count fixes the column count. Extra cells in a row are ignored when
			// measuring, and Zip drops them when printing.
			columnCount = headers.Count();
		}

		public ASCII_Table(IEnumerable<IEnumerable<string>> rows)
		{
			this.rows         = rows ?? Enumerable.Empty<IEnumerable<string>>();
			// With no headers, width comes from the longest row, and a null row counts as zero
			// cells. The blank headers are kept only so spacing can be computed, and they are
			// never printed.
			columnCount       = this.rows.Select(r => r?.Count() ?? 0).DefaultIfEmpty(0).Max();
			this.headers      = Enumerable.Repeat("", columnCount);

			ShowHeader = false;
		}

		public string GenerateTable()
		{
			var spacings = caluclateSpacing();


			var ret = "";
			if (ShowHeader)
			{
				var headerRow = "";

				if (ShowRowNumber)
					headerRow += "No.".PadRight(spacing.RowNumberWidth) + ColumnSeperator;

				headerRow += string.Join(ColumnSeperator, headers.Zip(spacings).Select(padHeader));

				ret += headerRow + "\n";

				var headerWidth = spacings.Sum(v => v.TotalWidth) + (ColumnSeperator.Length*(columnCount-1));
				if(ShowRowNumber)
					headerWidth += spacing.RowNumberWidth + ColumnSeperator.Length;

				ret += (new string(HeaderSeperator, headerWidth) + "\n");
			}


			var rowCount = 1;
			foreach (var line in rows)
			{
				var nextRow = "";

				if (ShowRowNumber) 
				{ 
					// Row numbers start at 1. RowNumberWidth is static, so changing it affects
					// every table.
					nextRow += $"{rowCount++}".PadRight(spacing.RowNumberWidth) + ColumnSeperator;
				}

				nextRow += string.Join(ColumnSeperator, line.Zip(spacings).Select(padCell));

				ret += nextRow + "\n";
			}

			return ret;
		}

		private List<spacing> caluclateSpacing()
		{
			var ret = getMinMax(rows);
			return headers.Select(s => s.Length).Zip(ret).Select(i=>new spacing(i.First,i.Second)).ToList();
		}

		private string padCell(
			(string First, spacing Second) tuple
			) => pad(tuple.First, tuple.Second.TotalWidth, tuple.Second.CellSpacing);

		private string padHeader(
			(string First, spacing Second) tuple
			)=>pad(tuple.First, tuple.Second.TotalWidth, tuple.Second.HeaderSpacing); 
		private string pad(
			string value,
			int totalWidth,
			int minSpacing = 0
			)
		{
			// A positive minSpacing shifts the text right before right-padding. It never exceeds
			// the width left over, so no cell overflows its column.
			if(minSpacing == 0) return value.PadRight(totalWidth);

			return (new string(' ',minSpacing)+value).PadRight(totalWidth);
		}

		

		private List<minMax> getMinMax(IEnumerable<IEnumerable<string>> rows)
		{
			var ret = columnCount.AsRange().Select(
				i =>
				new minMax
				{
					Column = i
				}
				).ToList();

			foreach (var row in rows)
			{
				int i = 0;
				foreach (var cell in row)
				{
					// Cells past the last column are skipped without stopping the loop.
					if (i >= columnCount) continue;
					ret[i++].compare(cell);
				}
			}

			return ret;
		}
		
		private class spacing
		{
			public int HeaderSpacing;
			public int CellSpacing;
			public int TotalWidth;
			private const int MaxSpread = 2;

			public static int RowNumberWidth { get; set; } = 5;

			public spacing(int headerWidth,minMax cells)
			{
				// Column width is the larger of the header and the longest cell.
				TotalWidth = headerWidth > cells.Max ? headerWidth : cells.Max;

				if(headerWidth < cells.Max)
				{
					// A shorter header is centred over its cells. Example: header "Id" (2) over
					// cells up to 6 wide gets 2 leading spaces: "  Id  ".
					HeaderSpacing = (cells.Max - headerWidth) / 2;
				}


				// Cells are centred only when their lengths differ by at most 2, so ragged columns
				// stay left-aligned. Example: header 10 wide over cells of 3–4 gives CellSpacing
				// 3.
				if (cells.Max - cells.Min <= MaxSpread)
				{
					CellSpacing = (TotalWidth - cells.Max) / 2;
				}
			}
		}

		private class minMax
		{
			public int Min { get; set; }
			public int Max { get; set; }
			public int Column { get; init; }

			public void compare(string value)
			{
				var l = value.Length;

				// A Min of 0 counts as not yet set, so an empty cell only stays the minimum if no
				// non-empty cell comes after it.
				if (Min == 0 || l < Min)
				{
					Min = l;
				}

				if (l > Max)
				{
					Max = l;
				}
			}
		}
	}
}
