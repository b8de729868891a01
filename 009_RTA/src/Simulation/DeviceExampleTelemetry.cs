/*
 * Builds sample parameter lists for a simulated transmitter and a simulated drop-off device, each
 * stamped with a caller-supplied ID. Transmitter and DropOff build a fresh list from fixed byte
 * payloads and pass it to _setValues. _setValues writes the ID into the production number and
 * collar ID parameters and sets the firmware description text to "Simulated". Because every call
 * builds a new list, one device's list can be changed without touching another's.
 */
using LanmeDex;
using NorleRo.Classes;
using LanmeDex.Types;
using LanmeDex.Parameters;
using LanmeDex.FileSystem;
using LanmeDex.Data;

namespace RTA.Simulation
{
    public class DeviceExampleTelemetry
    {
        /// <summary>
        /// VirtualReleaseTransmitter calls this with its device ID cast to int, so an ID above
        /// int.MaxValue arrives here negative.
        /// </summary>
        public ParameterList Transmitter(int ID) => _setValues(exampleTransmitter(), ID);


        /// <summary>
        /// Same path as Transmitter but with the drop-off sample set. Both sets have codes 257 to
        /// 268, but only this one adds 272 and the 4097 to 4102 range.
        /// </summary>
        public ParameterList DropOff(int ID) => _setValues(exampleDropOff(), ID);

        /// <summary>
        /// Raw parameter codes and payloads taken as fixed sample data; a new list is built on
        /// every call. The codes are parameter IDs, group * 256 + code (see ParameterTable).
        /// </summary>
        private ParameterList exampleTransmitter()
        {
            // Pairs of code and payload are collected here and turned into a ParameterList once,
            // by ToParameterList at the end of the method.
            ParameterListCodeDump c = new();
            c.Add((257, ByteArray.Create(255, 255, 255, 255)));
            c.Add((258, ByteArray.Create(255, 255, 255)));
            c.Add((259, ByteArray.Create(1, 6, 4, 3)));
            c.Add((260, ByteArray.Create(255, 255, 255, 255)));
            c.Add((261, ByteArray.Create(89, 43, 1, 0)));
            c.Add((263, ByteArray.Create(22, 2, 18, 3, 0, 8)));
            c.Add((264, ByteArray.Create(22, 4, 6, 6, 2, 3)));
            c.Add((266, ByteArray.Create(153)));
            c.Add((267, ByteArray.Create(82, 101, 108, 101, 97, 115, 101, 32)));
            c.Add((268, ByteArray.Create(82, 101, 108, 101, 97, 115, 101, 32)));
            c.Add((769, ByteArray.Create(64, 32, 73, 26)));
            c.Add((770, ByteArray.Create(64, 32, 73, 26)));
            c.Add((771, ByteArray.Create(135)));
            c.Add((772, ByteArray.Create(0)));
            c.Add((773, ByteArray.Create(0)));
            c.Add((777, ByteArray.Create(0, 10)));
            c.Add((2561, ByteArray.Create(192, 164, 103, 26)));
            return c.ToParameterList();
        }
        /// <summary>
        /// Built fresh on each call, like exampleTransmitter.
        /// </summary>
        private ParameterList exampleDropOff()
        {
            ParameterListCodeDump c = new();
            c.Add((257, ByteArray.Create(188, 4, 0, 0)));
            c.Add((258, ByteArray.Create(22, 2, 4)));
            c.Add((259, ByteArray.Create(4, 2, 18, 4)));
            c.Add((260, ByteArray.Create(188, 4, 0, 0)));
            c.Add((261, ByteArray.Create(51, 0, 0, 0)));
            c.Add((263, ByteArray.Create(19, 10, 23, 1, 0, 8)));
            c.Add((264, ByteArray.Create(21, 5, 11, 1, 1, 8)));
            c.Add((267, ByteArray.Create(82, 101, 108, 101, 97, 115, 101, 32)));
            c.Add((268, ByteArray.Create(82, 101, 108, 101, 97, 115, 101, 32)));
            c.Add((272, ByteArray.Create(255, 255, 255, 255)));
            c.Add((4097, ByteArray.Create(32)));
            c.Add((4098, ByteArray.Create(20)));
            c.Add((4099, ByteArray.Create(2)));
            c.Add((4100, ByteArray.Create(112, 170, 49, 44)));
            c.Add((4101, ByteArray.Create(0, 40, 229, 1)));
            c.Add((4102, ByteArray.Create(1)));
            return c.ToParameterList();
        }

        // Jut overriding IDs

        private ParameterList _setValues(ParameterList parameterList, int id)
        {
            // These writes come after the sample payloads are in place. AddOrUpdate therefore puts
            // the given ID in place of any sample value the list already holds for these
            // parameters.
            parameterList.AddOrUpdate(ParameterDefinitions.SYSTEM._01_ProductionNumber.AddParameterValue(id));
            parameterList.AddOrUpdate(ParameterDefinitions.SYSTEM._04_CollarID.AddParameterValue(id));
            // The three bytes passed with the description are all zero; only the text marks the
            // device as simulated.
            parameterList.AddOrUpdate(ParameterDefinitions.SYSTEM._0B_FirmwareDescription.AddParameterValue(ByteArray.Create(0, 0, 0), "Simulated"));
            return parameterList;
        }
    }
}
