/*
 * Thin wrappers over System.Text.Json's Utf8JsonWriter. Static writers each emit one named
 * property of a given CLR type, and GetFunctionName maps a type to the name of its writer.
 * JSONStream owns an in-memory byte buffer and the writer that fills it. Callers open objects or
 * arrays through the extension methods, write properties into them, close them, then call Encode
 * to get the text.
 */
using System.Buffers;
using System.Globalization;
using System.Text;
using System.Text.Json;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reflexion;

namespace NorleRo.Parsers
{
	public static class FastJSONWriter
	{
		/// <summary>
		/// Each writer emits a "Name": value pair, so an object must be open. Utf8JsonWriter's
		/// default validation throws if a named property is written anywhere else.
		/// </summary>
		public static void WriteInt(in JSONStream Writer, string Name, int number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteUint(in JSONStream Writer, string Name, uint number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteShort(in JSONStream Writer, string Name, short number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteUShort(in JSONStream Writer, string Name, ushort number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteByte(in JSONStream Writer, string Name, byte number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteSByte(in JSONStream Writer, string Name, sbyte number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteLong(in JSONStream Writer, string Name, long number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteDecimal(in JSONStream Writer, string Name, decimal number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteFloat(in JSONStream Writer, string Name, float number) => Writer.Writer.WriteNumber(Name, number);
		public static void WriteString(in JSONStream Writer, string Name, string value) => Writer.Writer.WriteString(Name, value);
		public static void WriteBool(in JSONStream Writer, string Name, bool value) => Writer.Writer.WriteBoolean(Name, value);
		/// <summary>
		/// The value is written as its ToString text, so an enum value appears as a string rather
		/// than a number.
		/// </summary>
		public static void WriteObject(in JSONStream Writer, string Name, object value) => WriteString(Writer, Name, $"{value}");
		/// <summary>
		/// The date is formatted with the invariant culture, so the output does not depend on the
		/// machine's locale.
		/// </summary>
		public static void WriteDate(in JSONStream Writer, string Name, DateTime dateTime, string formatting) => WriteString(Writer, Name, dateTime.ToString(formatting, CultureInfo.InvariantCulture));

		/// <summary>
		/// Returns the name of the matching Write method as a string. The checks are exact type
		/// matches, so a type not listed (such as double, ulong or a nullable type) that
		/// Is&lt;Enum&gt; does not accept ends in ArgumentException.
		/// </summary>
		public static string GetFunctionName(Type type)
		{
			if (type == typeof(int))
				return "WriteInt";
			else if (type == typeof(uint))
				return "WriteUint";
			else if (type == typeof(short))
				return "WriteShort";
			else if (type == typeof(ushort))
				return "WriteUShort";
			else if (type == typeof(byte))
				return "WriteByte";
			else if (type == typeof(sbyte))
				return "WriteSByte";
			else if (type == typeof(long))
				return "WriteLong";
			else if (type == typeof(decimal))
				return "WriteDecimal";
			else if (type == typeof(float))
				return "WriteFloat";
			else if (type == typeof(string))
				return "WriteString";
			else if (type == typeof(bool))
				return "WriteBool";
			else if (type.Is<Enum>())
				return "WriteObject";
			throw new ArgumentException("Unsupported type", nameof(type));



		}

	}

	public sealed class JSONStream : DisposableObject
	{
		private ArrayBufferWriter<byte> stream;

		public Utf8JsonWriter Writer { get; }

		public JSONStream(ArrayBufferWriter<byte> stream)
		{
			this.stream = stream;
			// The writer is registered through DisposeWith so it is disposed along with this
			// stream. It writes into the buffer given here.
			Writer = new Utf8JsonWriter(stream).DisposeWith(this);

		}

		/// <summary>
		/// The default buffer starts at 1000 bytes; ArrayBufferWriter grows as more is written.
		/// </summary>
		public JSONStream(int intialBufferSize = 1000) : this(new ArrayBufferWriter<byte>(intialBufferSize))
		{
		}

		public void StartArray()
		{
			Writer.WriteStartArray();
		}

		public string Encode()
		{
			// Flush first moves any bytes still pending in the writer into the buffer. WrittenSpan
			// covers everything written so far, so each call returns the whole output, not just
			// the new part.
			Writer.Flush();
			return Encoding.UTF8.GetString(stream.WrittenSpan);
		}
	}

	public static class JSONStreamExtensions
	{
		public static void StartArrray(this JSONStream self)
		{
			self.Writer.WriteStartArray();
		}
		public static void EndArray(this JSONStream self)
		{
			self.Writer.WriteEndArray();
		}
		public static void StartObject(this JSONStream self)
		{
			self.Writer.WriteStartObject();
		}
		public static void EndObject(this JSONStream self)
		{
			self.Writer.WriteEndObject();
		}
	}
}
