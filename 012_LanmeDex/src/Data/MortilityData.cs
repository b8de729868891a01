using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    /// <summary>
    /// Lets a subtype use an extended page layout, held in its own _data field beside the base
    /// page field pageField.
    /// </summary>
    public abstract class MortilityData<TOverridePageData>:MortilityData
         where TOverridePageData : NorleRo.Classes.ByteField
    {
        protected TOverridePageData _data;

        public MortilityData()
        {
            // Requires a public parameterless constructor on the page type.
            _data = (TOverridePageData)System.Activator.CreateInstance(typeof(TOverridePageData))!;
        }

        /// <summary>
        /// The page that base.SetPage stores in pageField is the extended layout too, so _data reads it.
        /// </summary>
        public override void SetPage(NorleRo.Classes.ByteField pagedata)
        {
            base.SetPage(pagedata);
            if (pagedata is TOverridePageData page)
                _data = page;
        }
    }

    public class MortilityData : DRANOVEXData<MortilityPageData>
    {
        [Display("Date", "", "UTC time")]
        public System.DateTime Time
        {
            // Reads the base page pageField, not the subtype's _data field.
            get { return Date.FromSeconds(pageField.mortility_time); }
        }

      
    }


    /// <summary>
    /// Eight-byte variant that adds a status byte.
    /// </summary>
    public class MortilityData_8Byte : MortilityData<MortilityPageData_8Byte>
    {
        [Display("Mortality Status", "", "")]
        public int MortalityStatus
        {
            get { return _data.mortility_status; }
            set { _data.mortility_status = (byte)value; }
        }
     }
}
