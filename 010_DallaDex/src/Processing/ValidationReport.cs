/*
 * Holds the outcome of comparing sampled sectors on a device against a file, and turns it into
 * readable text. The nested records carry the checked sector set and, for each differing sector,
 * its volatility, deltas and optional raw bytes. GenerateReport reads them.
 */
using DallaDex.Processing;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing;


public sealed class ValidationReport : Validation, IHasTimestamp {

	public DateTime TimeStamp { get; set; } = DateTime.Now;

	public required result Result { get; init; }
	public required string[] ReportHeader { get; init; } = [];

	// values
	public bool TooManyErrorsAbort { get; set; }
	public string Summary { get; set; }  = "";
	/// <summary>
	/// True only when Summary has been set to something non-empty, since it starts as "".
	/// </summary>
	public bool HasSummary { get => Summary != ""; }

	public ValidationReport(bool success) : base(success) {}

	/// <summary>
	/// Success comes from the Validation base. On success it lists only the checked sectors. On
	/// failure it adds the base message, counts, the abort notice, and a block for each error
	/// sample.
	/// </summary>
	public string GenerateReport() {
		// add some time stamp
		var stb = "Validation from " + TimeStamp.ToShortDateString() + "\n\n";

		stb += string.Join("\n", ReportHeader);
		stb += "\n\n";

		stb += Success ? "Validation resulted in no found errors" : "Validation failed";
		stb += "\n\n";
		if (Success) {
			stb += $"Validated sectors:  [{string.Join(", ", Result.Checked)}] \n";
			return stb;
		}


		stb += (Message) + "\n\n";
		var passed = Result.Checked;
		var failed = Result.Errors.AsSelection();
		// The sectors shown as succeeded are Checked with the failed IDs filtered out.
		var succeeded = passed.Filter(failed);
		if (TooManyErrorsAbort) {
			stb += "\nVALIDATION STOPPED DUE TOO MANY ERRORS!\n\n";
		}
		stb += ($"{failed.Count} out of {Result.Checked.Count} sampled sectors have differences between device and file\n");
		stb += ($"A total {passed.Count} sectors where sampled of which \n succeeded: \t {string.Join(", ", succeeded)} \n failed: \t{string.Join<int>(", ", failed)}\n\n");
		if (Result.Errors.Any(e => e.Volatile)) {
			stb += ("Volatile sectors have been detected\n\t a volatile sectors means that 2 readouts of the same sectors are not equal. A defect SD card might be the cause\n");
		}

		foreach (var item in Result.Errors) {
			stb += (item.ID + "\n");

			if (item.Volatile) {
				stb += ("Volatile\n");
			}
			if (item.Delta.Length != 0) {
				// For example, (3, true) prints as "3[ok]" and (4, false) as "4[error]".
				static string deltaText((int, bool) item) => $"{item.Item1}" + (item.Item2 ? "[ok]" : "[error]");

				stb += ("sector delta: " + string.Join(", ", item.Delta.Select(deltaText)) + "\n");
			}
			stb += ("\n");
			if (item.Data != null) {
				// Device bytes and file bytes are printed in the same format, so the two excerpts
				// can be compared directly.
				stb += $"{item.ID} (Device):\n" + item.Data.OnDevice.Skip(512).ToString(512, "") + "...." + item.Data.OnDevice.Last(512).ToString(512, "") + "\n";
				stb += $"{item.ID} (File):\n" + item.Data.OnFile.Skip(512).ToString(512, "") + "...." + item.Data.OnFile.Last(512).ToString(512, "") + "\n";
			}
		}

		return stb;
	}


	/// <summary>
	/// Success holds only while Errors is empty. Empty has no checked sectors and no errors.
	/// </summary>
	public record result(Selection Checked) : IHasResult {
		public bool Success => !Errors.Any();
		public static result Empty { get; } = new(new Selection(Array.Empty<int>()));
		public ErrorSample[] Errors = [];
	}

	public record ErrorSample(int ID) : IHasID {
		public bool Volatile = false;
		public (int, bool)[] Delta = [];
		public ErrorData? Data = null;
	}
	public record ErrorData {
		public required ByteArray OnDevice;
		public required ByteArray OnFile;
	}
}
