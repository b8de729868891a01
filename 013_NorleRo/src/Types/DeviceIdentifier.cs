/*
 * Models port identity by vendor, product, serial and product string, with a comm-typed subclass
 * and attributes that tag CommType values. Ports compare leniently by IDs and serial, while the
 * subclass's own Equals compares serials only. The CommSource printer turns marker attributes into
 * documentation listing which CommType members each source kind covers.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.EnumHelpers;
using NorleRo.MetaProgramming.Documentations;
using NorleRo.Types;

namespace NorleRo.Types;

public class PortIdentifier
{
	public uint VendorID { get; set; }
	public uint ProductID { get; set; }
	public string SerialNumber { get; set; } = "";
	public string ProductString { get; set; } = "";

	/// <summary>
	/// IDs must match exactly; serials match when equal, or after trimming zeros from both ends and
	/// then whitespace, so "00123", "1230" and "123" all match.
	/// </summary>
	public bool Equals(PortIdentifier port)
	{
		if (VendorID != port.VendorID || ProductID != port.ProductID)
		{
			return false;
		}
		if (SerialNumber == port.SerialNumber)
		{
			return true;
		}
		return SerialNumber.Trim('0').Trim() == port.SerialNumber.Trim('0').Trim();
	}
}

public static class PortIdentifierExtensions
{
	/// <summary>
	/// Called on a PortIdentifier-typed value, so the lenient comparison above runs even for
	/// CommIdentifier instances.
	/// </summary>
	public static bool Matches(this PortIdentifier self,PortIdentifier other)
	{
		return self.Equals(other);
	}
}

public sealed class CommIdentifier : PortIdentifier
{
	public CommType CommType { get; set; }

	public static CommIdentifier UNDEFINED { get; } = new CommIdentifier();

	public CommIdentifier() : base()
	{
		
	}

	/// <summary>
	/// CommType is not copied and stays at its default.
	/// </summary>
	public CommIdentifier(PortIdentifier port) : base()
	{
		VendorID = port.VendorID;
		ProductID = port.ProductID;
		SerialNumber = port.SerialNumber;
		ProductString = port.ProductString;
	}

	public override string ToString()
	{
		return ProductString ?? "";
	}

	

	public override int GetHashCode()
	{
		return ((((0 * 397) ^ (byte)CommType) * 397) ^ string.GetHashCode(SerialNumber.AsSpan())) * 397 ^ (int)ProductID;
	}

	/// <summary>
	/// A null argument casts to null and returns false; an object of another type throws at the
	/// cast.
	/// </summary>
	public override bool Equals(object other)
	{
		return Equals((CommIdentifier)other);
	}

	public bool Equals([AllowNull] CommIdentifier other)
	{
		// Exact serial comparison only, unlike the lenient port match.
		return other is not null && SerialNumber == other.SerialNumber;
	}
}

public class CommunicationAttribute : Attribute
{
	public CommType Type { get; }

	public CommunicationAttribute(CommType commType)
	{
		Type = commType;
	}


}
internal class CommSourceAttribute : Attribute, DocumentationNote.Printer, DocumentationNote.Marker
{
	public class Null : CommSourceAttribute { }
	public class Hardware : CommSourceAttribute { }

	public class Helper : CommSourceAttribute { }
	public class Remote : CommSourceAttribute { }

	/// <summary>
	/// Traverse runs while the markdown string is built, so each source kind's compilation is added
	/// before the CommType topic is created and the text parsed.
	/// </summary>
	public static DocumentPrinter Print { get => builder =>
	{
		//Registers a compilation listing the comm types marked with the attribute
		string Traverse<TComm>() where TComm : CommSourceAttribute
		{
			var pattern = builder.AddCompilation(typeof(TComm).Name);
			builder.Add(new DocItem.List()
			{
				Value = Enums.SelectWithAttribute<CommType, TComm>().Select(i => $"{i}").ToList()
			});
			return (string)pattern;
		}

		string markdown =
			$"    public [{nameof(CommType)}] Comminication switch flag used an hardware, protocol and domain level\r\n" +
			$"        \r\n" +
			$"        #type [{nameof(CommType)}]\r\n" +
			$"             \r\n" +
			$"        # Details : there are also virtual ports modelled that represent sources from other layers\r\n" +
			$"           # Undefined [{Traverse<Null>()}] initialization object, error case\r\n" +
			$"           # Physically connected Hardware [{Traverse<Hardware>()}] Has a Vid&Pid and needs a driver (handle)\r\n" +
			$"           # Remote Devices [{Traverse<Remote>()}] use an FTDI device as hardware proxy \r\n" +
			$"           # Debug/Unused [{Traverse<Helper>()}] can be ignored ";
		builder.CreateTopic(typeof(CommType), out _);
		builder.Parse(markdown);
	};
	}
}
