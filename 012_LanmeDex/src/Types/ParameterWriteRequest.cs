/*
 * Collects parameter addresses with raw byte values and serialises them into one write message, in
 * the order they were added.
 */
using System.Collections;
using NorleRo.Classes;
using NorleRo.Linq;

namespace LanmeDex.Types;

public class ParameterWriteRequest : IEnumerable<DeviceParameter<ByteArray>>
{
	List<DeviceParameter<ByteArray>> parameters = [];
	public bool IsUserParameter { get; set; }
	public IEnumerator<DeviceParameter<ByteArray>> GetEnumerator()
		=> parameters.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator()
		=> GetEnumerator();
	public void Add(DeviceParameter<ByteArray> parameter)
		=> parameters.Add(parameter);
	public void Add(Parameter p, ByteArray value)
		=> parameters.Add(new(p, value));
	public void AddRange(IEnumerable<DeviceParameter<ByteArray>> parameter)
		=> parameter.ForEach(Add);
	public ByteArray Serialize()
	{
		var flag = IsUserParameter ? 0x80 : 0x00;
		byte parameterHeader(int subsystem)
			=> (byte)(flag | subsystem);
		var result = new ByteList();
		// Each entry is written as header, parameter byte, value length, then the value bytes. The
		// header is the subsystem with 0x80 set for user parameters, so subsystem 2, parameter 5
		// and value AA BB in a user request give 82 05 02 AA BB.
		foreach (var parameter in this)
			result.AddRange([
				parameterHeader(parameter.Subsystem)
				, parameter.Parameter
				, (byte)parameter.Value.Length
				, .. parameter.Value
			]);
		return result;
	}
}
