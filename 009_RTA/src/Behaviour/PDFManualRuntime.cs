/*
 * Reports whether both the PDF reader and the release transmitter manual exist on disk, with paths
 * built from FilePath.Relative.
 */
using System.IO;
using DallaDex;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace RTA.Behaviour;

public static class PDFManualRuntime
{
    private static bool PdfReaderAvailable => File.Exists((string)PDFReaderPath.Folder + PDFReaderPath.File);
    private static bool ManualAvailable => File.Exists((string)Manual);

    /// <summary>
    /// Checked again on every read; false if either file is missing.
    /// </summary>
    public static bool CanRun => PdfReaderAvailable && ManualAvailable;

    public static (FilePath Folder, string File) PDFReaderPath { get; } = (
        FilePath.Relative("x86"),
        "SumatraPDF.exe");

    public static FilePath Manual { get; } = (FilePath)((string)FilePath.Relative() + "ReleaseTransmitterManual.pdf");
}
