/*
 * Checks firmware files before use. A path must pass PathValidations' file and .bin extension
 * checks. Validate then reads the whole file into a Firmware and accepts it only if its footer
 * text mentions a release. The first failed check ends validation and its result is returned.
 * FirmwareValidation pairs a success flag with an optional Firmware.
 */
using System;
using System.Linq;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Linq;

namespace LanmeDex.FirmwareBinaries
{
    public class FirmwareValidationParser
    {
        const string NOT_RECOGNIZED = "File not recognized as valid Firmware.";


        public ValidationResult IsBinFile(string path)
        {
            if (PathValidations.ValidFile(path).Failed(out string s))
                return s;

            if (PathValidations.BinExtension(path).Failed(out s))
                return s;

            return true;
        }

        public ValidationResult<Firmware> Validate(string path)
        {
            if (PathValidations.ValidFile(path).Failed(out string s))
                return s;

            if (PathValidations.BinExtension(path).Failed(out s))
                return s;

            FilePath p = (FilePath)path;

            Firmware fw = new(p.ReadBytes());

            if (ValidateFooter(fw).Failed(out s))
                return s;

            return fw;
        }

        private ValidationResult ValidateFooter(Firmware fw)
        {
            if (fw.Payload.Length <= 16)
                return NOT_RECOGNIZED;
            // The last FirmwareFooter.Size bytes are read as ANSI text and matched
            // case-sensitively, so "Release" or "release" passes but "RELEASE" does not.
            var str = fw.Payload.LastTake(FirmwareFooter.Size).ToByteArray().ToAnsiString(false);
            if (str.Contains("Release") || str.Contains("release"))
                return true;
    
            return false;
        }
    }

    public class FirmwareValidation : ValidationResult, IOptional<Firmware>
    {

        /// <summary>
        /// A FirmwareValidation made from a bool alone has no Value, so HasValue is false even when
        /// it succeeded.
        /// </summary>
        public bool HasValue => Success && (Value is not null);
        public Firmware Value { get; init; }

        public FirmwareValidation(bool isvalid) : base(isvalid) { }
        public FirmwareValidation(Firmware value) : this(true)
        {
            Value = value;
        }
    }
}
