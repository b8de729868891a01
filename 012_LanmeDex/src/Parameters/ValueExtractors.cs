/*
 * Reads the production date and the production number from fixed SYSTEM entries of a parameter
 * list. Each result holds either the value or an error text, and the two texts tell a missing
 * parameter apart from one whose value could not be converted.
 */
using LanmeDex.Data;
using LanmeDex.Serializers;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Formatters;
using static NorleRo.Linq.LinqGetterExtensions;

namespace LanmeDex.Parameters
{
    public static class ValueExtractors
    {
        public static Validation<DateTime> ProductionDate(this ParameterList self)
        {
            if (self.TryGetID(ParameterTable.SYSTEM._02_Production_Date, out var prodDate))
            {
                // AsDateTime yields null when the value cannot be read as a date, and that case
                // becomes the parse error.
                var date = prodDate.Value.AsDateTime();
                if (date == null)
                    return "Error parsing value";
                return date.Value;
            }

            return $"Parameter List has no Production date";
        }
        public static Validation<int> ProductionNumber(this ParameterList self)
        {
            if (self.TryGetID(ParameterTable.SYSTEM._01_Production_Number, out var prodNumber))
            {
                var ret = prodNumber.Value.AsInt();
                if (ret == null)
                    return "Error parsing value";
                return ret.Value;
            }

            return $"Parameter List has no Production number";
        }
    }
}
