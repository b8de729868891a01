/*
 * Supports a reception test in two parts. OpenCommPort turns bytes arriving on a COM port into
 * running reports of which test pattern dominates, and EnableReceptionTest reads the device's
 * receive frequency and then sends the sensibility test command over device access. Each incoming
 * byte passes through one ReceptionAnalyzer per opened port, which keeps a 3-second buffer and an
 * overall count. The device side reads the frequency before sending the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DallaDex.Communication;
using DallaDex.Data;
using DallaDex.Exceptions;
using IxdaVel;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Driver;
using LanmeDex.DevCommands;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing {
	public class ReceptionReport {
		public byte Value { get; init; }
		public double Precent { get; init; }
		public int TotalByteCount { get; init; }
	}

	public class ReceptionAnalyzer {

		/// <summary>
		/// Counts every byte since construction, not only those still in the buffer, and is
		/// reported as TotalByteCount.
		/// </summary>
		int byteCount = 0;
		TimedValueBuffer<byte> buffer;

		public ReceptionAnalyzer() {
			buffer = new() {
				Window = TimeSpan.FromSeconds(3)
			};
		}

		public ReceptionReport Analyze(byte value) {
			var current = buffer.Add(value);
			byteCount++;
			return analyze(current);
		}


		/// <summary>
		/// Counts 0x55 and 0xAA in the buffered bytes and reports the more frequent one with its
		/// share, and a tie goes to 0x55. For example, 10 buffered bytes with six 0xAA and three
		/// 0x55 give Value 0xAA and Precent 60. An empty sequence gives a report with every field
		/// at its default.
		/// </summary>
		ReceptionReport analyze(IEnumerable<byte> enumerable) {
			var numElements = enumerable.Count();
			if (numElements == 0)
				return new();

			var toPercent = (int cnt) => (cnt / (double)numElements) * 100;
			var occurances = enumerable.CountOccurences();

			var dot = (85, occurances.Return((byte)0x55, 0));
			var dash = (0xAA, occurances.Return((byte)0xAA, 0));
			var point = dot.Item2 >= dash.Item2 ? dot : dash;

			ReceptionReport rsp = new() {
				Value = (byte)point.Item1,
				Precent = toPercent(point.Item2),
				TotalByteCount = this.byteCount

			};
			return rsp;
		}

	}

	public class ReceptionTestController : DeviceAccessControl {
		/// <summary>
		/// Frequency assumed when the frequency read fails.
		/// </summary>
		const double DEFAULT_UHF_FREQUENCY = 443.000;

		public IObservableList<CommPort> CommPorts { get; } = new ObservableList<CommPort>();


		DeviceCommandAccess commands = new();
		ParameterReadAccess parameters = new();

		/// <summary>
		/// Reception test will send bytes when triggered on a COM port.
		/// The responses entering the port will be sent to an observable returned.
		/// </summary>
		/// <param name="port"></param>
		/// <returns></returns>
		public Failable<IStream<ReceptionReport>> OpenCommPort(CommPort port) {
			var openStream = port.OpenByteStream();
			if (openStream.Failed)
				return openStream.Exception;

			// A fresh analyzer for each opened port, so counts and buffer are not shared between
			// ports.
			ReceptionAnalyzer analyzer = new();

			var reportStream = new Stream<ReceptionReport>();
			// The subscription and the open byte stream are attached to the report stream's
			// disposables, tying their lifetime to it.
			reportStream.AddDisposables(
				openStream.Value.Subscribe(b => reportStream.OnNext(analyzer.Analyze(b))),
				openStream.Value);

			return reportStream;
		}

		/// <summary>
		/// Get frequency of device.
		/// 	> Call device command (Enable Sensitivity Test) to start
		///		> Perform test on device
		///		> Return device's configured communication frequency
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		public ICompletable<double> EnableReceptionTest(IDeviceIdentifier identifier) {
			return StartTask(identifier, enableReceptionTest(), "Enable Sensibility Test");
		}

		private DeviceAccessFunction<double> enableReceptionTest() {

			return new DeviceAccessFunction<double>(async access => {
				var frequency = await getRXFrequency()(access) switch {
					Failable<double> result when result.Success => result.Value,
					_ => DEFAULT_UHF_FREQUENCY
				};

				var command = DeviceCommands.Radio.SensibilityTest;
				var failure = await commands.SendDeviceCommand(command)(access);

				// The command result decides the outcome: a failed command returns its exception
				// and discards the frequency, even one read successfully.
				if (failure.Failed)
					return failure.Exception;
				else
					return frequency;
			});

		}

		private DeviceAccessFunction<double> getRXFrequency() {
			return new DeviceAccessFunction<double>(async access => {
				var freqParam = getFrequencyParam(access.Device);

				var get = await HardwareDeviceAccess.InvokeTraced(
					parameters.Read(freqParam.AsRequest()),
					access,
					nameof(getRXFrequency),
					$"{nameof(parameters)}.{nameof(parameters.Read)}({nameof(freqParam)}.{nameof(ParameterDeviceRequestExtensions.AsRequest)}())");

				if (get.Failed)
					return get.Exception;

				// The read can succeed yet leave out the requested parameter, so its presence is
				// checked by ID before decoding.
				if (!get.Value.TryGetID(freqParam, out var response))
					return new Exception("Frequency Parameter could not be retrieved");

				// Decoding needs a double serializer, and a parameter defined with another
				// serializer is reported as a processing error.
				if (freqParam.ValueDefinition.Serializer is not ParameterBaseTypeSerializer<double> serializer)
					return new ResultProcessingException("Frquency Parameter could not be serialized");

				return serializer.Intermediate.Decode(response.Value.Data);

			});

		}
		/// <summary>
		/// Camera uses the camera control UHF RX frequency, other devices the UHF communication receive frequency.
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		private Parameter getFrequencyParam(HardwareIdentifier device) {
			return (device.DeviceType == DRANOVEXDeviceType.Vertex_Camera) switch {
				true => ParameterTable.CAMERA_CONTROL._20_UHF_RX_Frequency,
				false => ParameterTable.UHF_COMMUNICATION._02_Receive_Frequency
			};
		}

	}
}
