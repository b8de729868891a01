using LanmeDex.Data;

namespace DevUI.InvocationService.DisplayInterfaces
{
    /// <summary>
    /// https://stackoverflow.com/questions/9024944/what-is-a-good-name-for-an-interface-that-has-two-related-methods-where-one-met
    /// IModifyable, IMutable!, IManipulatable!, IVariable
    /// IUpdate
    /// //    3.IModifier
    ////    4.IMutator
    ////    5.IFlexible
    ////    6.IReconfigure
    /// ---------------
    /// ILoadable ist was anderes
    /// </summary>
    /// <remarks><para>
    /// sollte threadsave sein!
    /// </para></remarks>
    public interface IDataDisplay : IDeviceDisplay
    {
        void DisplayDeviceData(DRANOVEXDeviceData data);

        /// <summary>
        /// Clearing means displaying the empty data set, so implementers only handle
        /// DisplayDeviceData.
        /// </summary>
        void IDeviceDisplay.ClearData() => DisplayDeviceData(DRANOVEXDeviceData.Empty);
    }
}
