/*
 * Finds parameters by free text, matching either names or a four-character hex key built from the
 * subsystem and parameter numbers. The constructor takes one snapshot of the filtered catalog into
 * two lists of parameter and key pairs, and each search scans them lazily. Text starting with 0x
 * searches only hex keys; any other text returns name matches followed by hex matches, so a
 * parameter can appear twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Classes;
using NorleRo.Linq;

namespace LanmeDex.Types
{
    public class ParameterNameSearch
    {
        static public ParameterNameSearch WriteOnly {get;} = new (p => p.Access.Write) { HexSearchOnlyWithSubsystem = false };
        public bool HexSearchOnlyWithSubsystem { get; set; } = true;

        #region private variables
        List<(Parameter, string)> hexLookup = new List<(Parameter, string)>();
        List<(Parameter, string)> nameLookup = new List<(Parameter, string)>();
        #endregion

        #region constructors
        public ParameterNameSearch() : this(_ => true) { }

        public ParameterNameSearch(Predicate<Parameter> filter)
        {
            // For example, subsystem 3 and parameter 26 give the key 031A, because X2 writes each
            // value as two uppercase hex digits.
            var asIDLookup = (Parameter p) => (p, $"{(byte)p.Definition.Subsystem:X2}{p.Definition.Parameter:X2}" );
            hexLookup = ParameterLookup.All
                .WherePredicate(filter)
                .Select(asIDLookup)
                .ToList();
            nameLookup = ParameterLookup.All
                .WherePredicate(filter)
                .Select(p => (p, p.Name))
                .ToList();
        }
        #endregion

        #region Search methods
        public IEnumerable<Parameter> Search(string text)
        {
            // Only the lowercase prefix 0x is recognised, and it is stripped, so 0x031A searches
            // for 031A.
            if(text.StartsWith("0x")) return hexSearch(text[2..]);

            return 
                nameSearch(text)
                .Concat(hexSearch(text));
        }

        /// <summary>
        /// Parameters whose name contains the text, ignoring case.
        /// </summary>
        IEnumerable<Parameter> nameSearch(string text)
            => nameLookup
                .Where(p => p.Item2.Contains(text, StringComparison.CurrentCultureIgnoreCase))
                .Select(p => p.Item1);

        /// <summary>
        /// Parameters whose hex key, two digits of subsystem then two of parameter, matches the
        /// text.
        /// </summary>
        IEnumerable<Parameter> hexSearch(string text)
        {
            // With the flag off, any substring of the key matches, so 1A also finds 031A;
            // WriteOnly uses this mode. With the flag on, which is the default, the text must
            // match from the start of the key, beginning with the subsystem digits.
            if (!HexSearchOnlyWithSubsystem)
                return hexLookup
                    .Where(p => p.Item2.Contains(text, StringComparison.CurrentCultureIgnoreCase))
                    .Select(p => p.Item1);

            return hexLookup
                .Where(p => p.Item2.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                .Select(p => p.Item1);
        }

        #endregion
    }
}
