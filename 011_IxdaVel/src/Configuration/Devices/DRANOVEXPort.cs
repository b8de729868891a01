/*
 * Attributes placed on product enum members record each member's USB port name and its numeric
 * product ID. ProductTable renders that mapping as a two-column documentation table.
 */
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.MetaProgramming.Documentations;
using NorleRo.Types;

namespace IxdaVel.Configuration.Devices;
internal class DRANOVEXPort
{
    public class PortIDAttribute : Attribute
    {
        public PortIDAttribute(string name, string productString)
        {
            // The PID text is read as hex once any 0x prefix is removed. Device("0105") yields
            // PortName VID_274E&PID_0105 and Product 261.
            Product = short.Parse(productString.TrimStart("0x"), System.Globalization.NumberStyles.HexNumber);
            PortName = name;
        }

        public string PortName { get; init; }
        public short Product { get; init; }
    }

    public class Device : PortIDAttribute
    {
        /// <summary>
        /// The vendor part of the port name is fixed per subclass; only the PID varies.
        /// </summary>
        public Device(string PID) : base("VID_274E&PID_" + PID, PID)
        {
        }
    }

    public class Controller : PortIDAttribute
    {
        public Controller(string PID) : base("VID_0403&PID_" + PID, PID)
        {
        }
    }

    public static DocumentPrinter ProductTable => new(builder =>
                                                {
                                                    using (builder.CreateTopic(typeof(DRANOVEXProduct), out _))
                                                        builder.Add(new DocItem.Table
                                                        {
                                                            ColumnCount = 2,
                                                            Rows = [.. Enums.SelectWithAttribute<DRANOVEXProduct, DRANOVEXPort.PortIDAttribute>().Select(p => new[] { $"{p.Item1}", p.Item2.PortName })],
                                                        });
                                                });
}
