/*
 * Builds parsers that turn user text into int, double, DateTime and TimeSpan values. Each parser
 * returns either the value or an error message, and the parse result converts either one
 * implicitly. Each property getter builds a new parser on every access.
 */
using System.Globalization;
using System.Linq;

namespace NorleRo.Parsers
{
    public static class BaseTypeParser
    {
        public static Parser<int> IntParser {
            get
            {
                return new Parser<int>(input =>
                {
                    // A "0x" prefix is tried as hex, so "0x1F" gives 31; if that fails, the
                    // stripped text goes on to the tries below.
                    if (input.StartsWith("0x"))
                    {
                        input = input.Substring(2);

                        if(int.TryParse(input,NumberStyles.HexNumber,null,out var _result))
                            return _result;
                    }

                    if (int.TryParse(input, out var result))
                        return result;

                    // Text that is not decimal is retried as unprefixed hex, so "ff" gives 255,
                    // while "10" stays ten because the decimal try comes first.
                    if (int.TryParse(input,NumberStyles.HexNumber,null, out result))
                        return result;

                    return "Invalid Number";
                });
            }
        }

        public static Parser<double> FloatParser {
            get
            {
                return new Parser<double>(input =>
                {
                    // Both "." and "," count as the decimal mark, and more than one mark fails.
                    input = input.Replace(',', '.');

                    if (input.Where(c => c == '.').Count() > 1)
                        return "Invalid Decimal";

                    if (double.TryParse(input, CultureInfo.InvariantCulture, out var result))
                        return result;

                    return "Invalid Decimal";
                });
            }
        }

        public static Parser<DateTime> DateParser {
            get
            {
                return new Parser<DateTime>(input =>
                {
                    // A whole number up to 31 is taken as a day of the current month, so "5" in
                    // March becomes "5.3"; the current year is appended only if that alone fails
                    // to parse.
                    if (uint.TryParse(input, out var r) && r <= 31)
                        input += $".{DateTime.Now.Month}";

                    if (DateTime.TryParse(input, out var result) || DateTime.TryParse(input + $".{DateTime.Now.Year}", out result))
                        return result;

                    return "Invalid Date";
                });
            }
        }


        public static Parser<TimeSpan> TimeParser {
            get
            {
                return new Parser<TimeSpan>(input =>
                {
                    // Without the appended minutes, TimeSpan would read "7" as seven days; "7:00"
                    // is seven hours.
                    if (int.TryParse(input, out var r))
                        input += ":00";

                    if (TimeSpan.TryParse(input, out var result))
                        return result;


                    return "Invalid Time";
                });
            }
        }
    }
}
