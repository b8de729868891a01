using LanmeDex.Data;
using LanmeDex.DataSerializers;
using LanmeDex.Parameters;
using LanmeDex.Schedules;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.SystemClassExtensions;
using static LanmeDex.Schedules.ScheduleFields.Camera;

namespace LanmeDex.Schedules;


[Wiki("http://techwiki.example/index.php/TechWiki:Camera_Schedule")]
/// <summary>
/// Models camera schedules as a list of rules.
/// </summary>
public class CameraSchedule : DRANOVEXData, IScheduleSerializer {

	private static System.Lazy<DRANOVEXDataSerializer> ruleSerializer = new(IDataDeserializer.GetSerializer<Rule>().Value);
	private static ScheduleHeaderSerializer<ModelFields.Header> headerSerializer = new();

	public Validation<DRANOVEXData> DeserializeData(ByteArray data) {
		// A block of all 0xFF bytes is read as an empty schedule with no rules.
		if (data.AllFF()) return new CameraSchedule();

		// A failed header check returns its reason instead of a schedule; otherwise ruleData holds
		// the bytes after the header.
		if (headerSerializer.CheckHeader(data, out var ruleData).Failed(out var reason))
			return reason;

		return new CameraSchedule() {
			Rules = ruleSerializer.Value.Deserialize<Rule>(ruleData).ToList()
		};
	}

	public ByteArray SerializeData(DRANOVEXData data) {
		// Anything that is not a CameraSchedule serializes to an empty byte array.
		if (data is not CameraSchedule schedule)
			return new ByteArray();

		ByteArrayVector vec = new();
		foreach (var rule in schedule.Rules)
			vec.Add(ruleSerializer.Value.SerializeData(rule));

		// The header is added over the flattened rule bytes.
		return headerSerializer.WithHeader(vec.Flatten());
	}

	public List<Rule> Rules { get; set;} = [];

	/// <summary>
	/// Fields that share a raw word (FileSize, ExtSettings0-2) are split into properties in
	/// DeserializeProperties and packed back in SerializeProperties.
	/// </summary>
	public class Rule : DRANOVEXData<ScheduleFields.Camera.Rule> {
		
		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.RuleType"/>
		/// </summary>
		public byte cameraScheduleRuleType {
			get => pageField.RuleType; set => pageField.RuleType = value; }

		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.MainTrigger"/>
		/// </summary>
		public byte cameraScheduleRuleMainTrigger { 
			get => pageField.MainTrigger; set => pageField.MainTrigger = value; }

		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.MainTriggerConfig"/>
		/// </summary>
		public ushort mainTriggerValue {
			get => pageField.MainTriggerConfig; set => pageField.MainTriggerConfig = value; }

		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.StartTime"/>
		/// </summary>
		public DateTime startTime { get => Date.FromSeconds(pageField.StartTime); set => pageField.StartTime = Date.ToSeconds(value);}

		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.EndTime"/>
		/// </summary>
		public DateTime endTime { get => Date.FromSeconds(pageField.EndTime); set => pageField.EndTime = Date.ToSeconds(value);}

		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.OnTime"/>
		/// </summary>
		public TimeSpan onTime {
			get => Time.FromSeconds(pageField.OnTime); set => pageField.OnTime = Time.ToSeconds(value); }

		/// <summary>
		/// Exposed as <see cref="ScheduleFields.Camera.Rule.CycleTime"/>
		/// </summary>
		public TimeSpan cycleTime {
			get => Time.FromSeconds(pageField.CycleTime); set => pageField.CycleTime = Time.ToSeconds(value); }

		/// <summary>
		/// High byte of <see cref="ScheduleFields.Camera.Rule.FileSize"/> if <see cref="cameraScheduleRuleMainTrigger"/> == 1 (<c>Interval</c>),
		/// otherwise the whole <see cref="ScheduleFields.Camera.Rule.FileSize"/>.
		/// </summary>
		public short size {get;set;}

		/// <summary>
		/// Low byte of <see cref="ScheduleFields.Camera.Rule.FileSize"/>.
		/// 
		/// Only set if <see cref="cameraScheduleRuleMainTrigger"/> == 1 (<c>Interval</c>)
		/// </summary>
		public short pictureInterval {get;set;}

		/// <summary>
		/// High byte of <see cref="ScheduleFields.Camera.Rule.ExtSettings1"/>
		/// </summary>
		public short cameraFormatId {get;set;}

		/// <summary>
		/// Lower 7 bits of the low byte of <see cref="ScheduleFields.Camera.Rule.ExtSettings1"/>
		/// </summary>
		public byte videoRecordMode {get;set;}

		/// <summary>
		/// Bit 8 of <see cref="ScheduleFields.Camera.Rule.ExtSettings1"/>
		/// </summary>
		public bool irLightEnabled {get;set;}

		/// <summary>
		/// From Bit 0x01 of <see cref="ScheduleFields.Camera.Rule.ExtSettings0"/>
		/// </summary>
		public bool ruleOnlyValidOnProximityState {get;set;}
		
		/// <summary>
		/// From Bit 0x02 of <see cref="ScheduleFields.Camera.Rule.ExtSettings0"/>
		/// </summary>
		public bool ruleOnlyValidOnNoProximityState {get;set;}
		
		/// <summary>
		/// From Bit 0x04 of <see cref="ScheduleFields.Camera.Rule.ExtSettings0"/>
		/// </summary>
		public bool ruleOnlyValidInsideVirtualFence {get;set;}
		
		/// <summary>
		/// From Bit 0x08 of <see cref="ScheduleFields.Camera.Rule.ExtSettings0"/>
		/// </summary>
		public bool ruleOnlyValidOutsideVirtualFence {get;set;}

		/// <summary>
		/// From Bit 0x01 of <see cref="ScheduleFields.Camera.Rule.ExtSettings2"/>
		/// </summary>
		public bool ruleOnlyValidVitNotExpelledState {get;set;}

		/// <summary>
		/// From Bit 0x02 of <see cref="ScheduleFields.Camera.Rule.ExtSettings2"/>
		/// </summary>
		public bool ruleOnlyValidVitExpelledState {get;set;}
		
		/// <summary>
		/// From Bit 0x04 of <see cref="ScheduleFields.Camera.Rule.ExtSettings2"/>
		/// </summary>
		public bool ruleOnlyValidVitContactState {get;set;}
		
		/// <summary>
		/// From Bit 0x08 of <see cref="ScheduleFields.Camera.Rule.ExtSettings2"/>
		/// </summary>
		public bool ruleOnlyValidVitNoContactState {get;set;}

		/// <summary>
		/// With main trigger 1 the file size word holds size in its high byte and the picture
		/// interval in its low byte; e.g. 0x0A05 gives size 10 and interval 5. Otherwise the whole
		/// word is the size and the interval is 0.
		/// </summary>
		public override void DeserializeProperties() {
			(size, pictureInterval) = cameraScheduleRuleMainTrigger == 1 ? 
				(BitMask.Upper<short>(8, pageField.FileSize), BitMask.Lower<short>(8, pageField.FileSize)) :
				(pageField.FileSize, (short)0);

			// Bind valid/skip states
			Func<VitState, bool> bindVIT = value => BitMask.AsBool(pageField.ExtSettings2, value);
			ruleOnlyValidVitNotExpelledState = bindVIT(VitState.NotExpelled);
			ruleOnlyValidVitExpelledState    = bindVIT(VitState.Expelled);
			ruleOnlyValidVitContactState     = bindVIT(VitState.Contact);
			ruleOnlyValidVitNoContactState   = bindVIT(VitState.NoContact);

			// As above, ValidState values 0 to 3 are the bit positions in ExtSettings0.
			Func<ValidState, bool> bindValid = value => BitMask.AsBool(pageField.ExtSettings0, value);
			ruleOnlyValidOnProximityState     = bindValid(ValidState.Prox);
			ruleOnlyValidOnNoProximityState   = bindValid(ValidState.NoProx);
			ruleOnlyValidInsideVirtualFence   = bindValid(ValidState.InsideFence);
			ruleOnlyValidOutsideVirtualFence  = bindValid(ValidState.OutsideFence);

			// Video stream and other flags
			(byte? cfid, byte flagbyte) = ((short)pageField.ExtSettings1).Split();
			// The high byte of ExtSettings1 is the camera format id.
			cameraFormatId = cfid!.Value;

			// The low 7 bits of the flag byte are the record mode and its top bit is the IR light
			// flag.
			videoRecordMode = BitMask.Lower<byte>(7, flagbyte);
			irLightEnabled = BitMask.AsBool(flagbyte, 7);
		}

		public override void SerializeProperties() {
			// Packing reverses DeserializeProperties: size goes to the high byte only when the
			// main trigger is 1.
			pageField.FileSize = cameraScheduleRuleMainTrigger == 1 ? (short)((size << 8) | pictureInterval) : size;

			// Bind valid/skip states 
			pageField.ExtSettings2 = BitMask.AsVector<ushort, VitState>([
				(ruleOnlyValidVitNotExpelledState, VitState.NotExpelled),
				(ruleOnlyValidVitExpelledState, VitState.Expelled),
				(ruleOnlyValidVitContactState, VitState.Contact),
				(ruleOnlyValidVitNoContactState, VitState.NoContact)
			]);
			pageField.ExtSettings0 = BitMask.AsVector<ushort, ValidState>([
				(ruleOnlyValidOnProximityState, ValidState.Prox),
				(ruleOnlyValidOnNoProximityState, ValidState.NoProx),
				(ruleOnlyValidInsideVirtualFence, ValidState.InsideFence),
				(ruleOnlyValidOutsideVirtualFence, ValidState.OutsideFence)
			]);

			// Video stream and other flags
			var flagbyte = videoRecordMode;
			// The IR light flag takes the top bit of the flag byte, next to the 7-bit record mode.
			if (irLightEnabled) flagbyte |= 0x80;
			// The camera format id fills the high byte of ExtSettings1 and the flag byte its low
			// byte.
			pageField.ExtSettings1 = (ushort)((cameraFormatId << 8) | flagbyte);
		}
	}

	/// <summary>
	/// The member values are bit positions in ExtSettings0; reordering them moves the bits on the
	/// device.
	/// </summary>
	protected enum ValidState {
		Prox = 0,
		NoProx,
		InsideFence,
		OutsideFence
	}

	/// <summary>
	/// The member values are bit positions in ExtSettings2, starting at 0.
	/// </summary>
	protected enum VitState {
		NotExpelled,
		Expelled,
		Contact,
		NoContact
	}
}
