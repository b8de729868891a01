/*
 * Turns a data item's size into a default pivot string: batch sizes separated by spaces, with a
 * leading '-' for descending, which is the form PageTreeAlgorithm parses. Small items keep the
 * caller's current string, and larger ones get a suggestion built from their page count.
 */
using System;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Interfaces;

namespace DevUI.UserControls.ReadData
{
    internal class BatchPivotSuggestion
    {
        public string SuggestPivot(string current, IDataContent info)
        {
            // Values under 200 leave the current pivot untouched.
            if (info.Value < 200)
                return current;

            var suggest = byPageCount(info.NormalizeToPages());
            if (descending(info))
                suggest = "-" + suggest;

            return suggest;

        }

        /// <summary>
        /// For example, 30 pages gives "5 2", 100 gives "5 5", and 101 gives "5 5 2".
        /// </summary>
        string byPageCount(int pages)
        {
            if (pages == 0)
                return $"{1}";
            if (pages <= 5)
                return $"{pages}";
            if (pages <= 10)
                return $"{2}";
            if (pages <= 50)
                return $"{5} {2}";
            if (pages <= 100)
                return $"{5} {5}";
            if (pages >= 100)
                return $"{5} {5} {2}";


            return $"{5}";
                
        }

        bool descending(IDataContent info)
        {
            if (info.DataType == VASDataType.String)
                return true;

            return false;

        }
    }
}
