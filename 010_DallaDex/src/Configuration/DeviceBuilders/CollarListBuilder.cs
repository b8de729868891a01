/*
 * Decodes a raw collar-list byte array into a CollarList and stores it on a terminal device. It
 * picks a per-element decoder by the device's runtime type, splits the bytes into fixed-size
 * elements and decodes each one to a device identifier.
 */
using System;
using System.Linq;
using LanmeDex;
using LanmeDex.Types;
using DallaDex.Configuration.DeviceBuilders;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
	public static class CollarListBuilder
	{
		internal static void SetCollarList(this TerminalDevice source, ByteArray array)
		{
			var list = Deserialize(source, array);
			source.UpdateDeviceList(list);

		}
		#region Deserialization of Collar Lists
		public static CollarList Deserialize(TerminalDevice source, ByteArray array)
		{
			// ReleaseTransmitter must be tested before TerminalDevice. A ReleaseTransmitter is
			// also a TerminalDevice and would otherwise get the 5-byte terminal decoder. Only a
			// null source reaches the discard arm.
			ICollarListBuilder collarListBuilder = source switch
			{
				ReleaseTransmitter => new ReleaseTransmitterBuilder(),
				TerminalDevice => new TerminalDeviceBuilder(),
				_ => new _null(),
			};

			if (collarListBuilder is not _null)
			{
				var BatchList = new ConstantSizeBatcher().Batch(array, collarListBuilder.CollarElementLength);
				var collarList = BatchList
							   .Select(part => collarListBuilder.ConvertToIdentifier(part.ToByteArray()));
				return new CollarList(collarList);
			}
			return new CollarList();

		}

		#endregion 

		class _null : ICollarListBuilder
		{
			public int CollarElementLength => throw new NotSupportedException();

			public IDeviceIdentifier ConvertToIdentifier(ByteArray part) => throw new NotSupportedException();

		}
	}
}
