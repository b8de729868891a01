/*
 * Holds device parameters keyed by their ID, with variants for reading, telemetry requests,
 * writing and named presets. The generic list keeps one parameter per ID, so adding a parameter
 * with an existing ID replaces the old one. ParameterList adds the user/factory flag and byte
 * (de)serialization through a shared serializer. ParameterWriteList overrides Add to filter out
 * parameters that are not writable, and it writes its own byte format. ParameterPreset wraps a
 * list under a name and a generated ID.
 */
using NorleRo.Classes;
using NorleRo.Types;
using LanmeDex.Data;
using LanmeDex.DataTypes;
using LanmeDex.Parameters;
using System.Collections;
using NorleRo.Interfaces;
using NorleRo.Extensions;
using NorleRo.Linq;
using LanmeDex.Serialization;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Types;

namespace LanmeDex.Data
{
    public class ParameterList<TValue> : IEnumerable<Parameter<TValue>>, IMayHaveName
    {
        public string Name 
        {
            // An empty name counts as unset, and the bracketed ToString text is used instead, for
            // example "[List of 3 Parameters]".
            get => name != "" ? ("[" + name + "]") : ("[" + this.ToString() + "]");
            set
            {
                name = value;
            }
        }

        
        private string name = "";
        /// <summary>
        /// Keyed by parameter ID, so the list never holds two entries with the same ID.
        /// </summary>
        private Dictionary<int, Parameter<TValue>> lookup = new Dictionary<int, Parameter<TValue>>();
        
        public IReadOnlyDictionary<int, Parameter<TValue>> Lookup => lookup;
        public int Count => lookup.Count();
        
        public ParameterList() { }

        public ParameterList(IEnumerable<Parameter<TValue>> items)
        {
            lookup = items.AsDictionary(i => i.ID, i => i);
        }

        public override string ToString() => $"List of {Count} Parameters";

        private IEnumerable<(ParameterDefinition Definition, ParameterAccessDefinition Access, ParameterValueDefinition ValueDefinition)> debug 
            => this.Select(p => (p.Definition, p.Access, p.ValueDefinition));
       
        /// <summary>
        /// Not virtual, so on a ParameterWriteList this bypasses the write filter that the Add
        /// override applies.
        /// </summary>
        public void AddOrUpdate(Parameter<TValue> param) => lookup.AddOrUpdate(param.ID, param);

        public virtual void AddRange(IEnumerable<Parameter<TValue>> items) => items.ForEach(Add);
        public virtual void Add(Parameter<TValue> param) => lookup.AddOrUpdate(param.ID, param);
        public virtual void Remove(Parameter param) => lookup.Remove(param.ID);
        public virtual void Remove(int ID) => lookup.Remove(ID);
        /// <summary>
        /// Routes each item through the virtual Add, so a subclass filter still applies.
        /// </summary>
        public void Add(params Parameter<TValue>[] items) => items.ForEach(Add);

        /// <summary>
        /// Enumerates in the dictionary's value order, not by ID.
        /// </summary>
        public IEnumerator<Parameter<TValue>> GetEnumerator() => lookup.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class TelemetryParameterList : ParameterList
    {
        /// <summary>
        /// Converting to bytes produces only the two-byte request from Serialize. Any parameters
        /// held in the list are not included.
        /// </summary>
        public static implicit operator ByteArray(TelemetryParameterList parameterList) => parameterList.Serialize();
        private readonly bool isUserTelemetry;

        /// <summary>
        /// Overrides the settable base property, so the value the base constructor stores through
        /// it is never read.
        /// </summary>
        public override bool IsUserParameter => isUserTelemetry;

        public TelemetryParameterList(bool IsUserTelemetry) : base(false)
        {
            isUserTelemetry = IsUserTelemetry;
        }

        /// <summary>
        /// The output depends only on the user flag: 00 00 for factory and 80 00 for user. The 0x80
        /// is the same user bit that ParameterWriteList sets on the subsystem byte.
        /// </summary>
        public override ByteArray Serialize() => !isUserTelemetry ? new ByteList() { 0x00, 0x00 } : new ByteList() { 0x80, 0x00, };
        public override string ToString() => (isUserTelemetry ? "User" : "Factory") + " Telemetry";

       
    }

    public class DeviceParameterValue : IHasValue<ByteArray>
    {
        public string Text { get; } = "";
        public ByteArray Value { get; } = new ByteArray();

        public DeviceParameterValue(ByteArray value, string text)
        {
            Text = text;
            Value = value;
        }
        public override string ToString() => Text;
    }

    public class ParameterList : ParameterList<ParameterValue>, ISerializable
    {
        /// <summary>
        /// Each access returns a new list, so changing the returned list never affects later
        /// callers. Telemetry and UserTelemetry work the same way.
        /// </summary>
        public static ParameterList Empty => new ParameterList();
        public static TelemetryParameterList UserTelemetry => telemetry(true);
        public static TelemetryParameterList Telemetry => telemetry(false);

        private static TelemetryParameterList telemetry(bool isUserParameter = false) => new TelemetryParameterList(isUserParameter);
        
        private static ParameterListSerializer serializer = new ParameterListSerializer();

        public virtual bool IsUserParameter { get; set; }
        public Selection InvalidParameters { get; internal set; } = Selection.Empty;

        public ParameterList(ParameterList copy) : this(copy.IsUserParameter)
        {
            // Goes through the virtual Add, so the new list holds the same entries under the same
            // IDs.
            copy.ForEach(Add);
        }

        public ParameterList(bool isUserParameter = false)
        {
            IsUserParameter = isUserParameter;
        }

        public ParameterList(IEnumerable<Parameter<ParameterValue>> init, bool isUserParameter = false) : this(isUserParameter)
        {
            Add(init.ToArray());
        }
        public ParameterList(ByteArray deserializeInput, bool isUserParameter = false) : this(isUserParameter)
        {
            Deserialize(deserializeInput);
        }
        
        public virtual ByteArray Serialize() => serializer.Serialize(this);

        /// <summary>
        /// Merges the decoded parameters into the existing entries instead of replacing the list.
        /// On failure, the list and InvalidParameters are left unchanged and the failure is
        /// returned.
        /// </summary>
        public virtual Failable Deserialize(ByteArray input)
        {
            var parameterList = serializer.Deserialize(input);

            if (parameterList.IsSuccess(out var t))
            {
                InvalidParameters = t.InvalidParameters; 
                Add(t.ToArray());
            }
            return parameterList;
        }
    }

    public class ParameterWriteList : ParameterList
    {
        private System.Predicate<Parameter> writeAllowed;

        public ParameterWriteList(bool isUserParameter = false) : base(isUserParameter)
        {
            // The predicate is chosen once, from IsUserParameter at construction, and later
            // changes to that property do not switch it. Serialize, by contrast, reads the current
            // value.
            writeAllowed = IsUserParameter
                ? param => userWriteSelection.Contains(param.ID)
                : param => writeSelection.Contains(param.ID);
        }
        public ParameterWriteList(ParameterList other) : this(other.IsUserParameter)
        {
            Add(other.ToArray());
        }
        
        /// <summary>
        /// Parameters without write access for this list's mode are dropped silently.
        /// </summary>
        public override void Add(Parameter<ParameterValue> param)
        {
            if (writeAllowed(param))
                base.Add(param);
        }
        
        /// <summary>
        /// Each entry is the subsystem byte with 0x80 set for user lists, then the parameter
        /// number, then the value length as a byte, then the value bytes. For example, a user write
        /// of subsystem 3, parameter 8 with two value bytes starts 83 08 02. Lengths above 255
        /// wrap.
        /// </summary>
        public override ByteArray Serialize()
        {
            int flag = IsUserParameter ? 0x80 : 0;
            System.Func<DeviceSubsystem, byte> withUserFlag = subsystem => (byte)(flag | (byte)subsystem);

            ByteList array = new ByteList();
            
            foreach (var parameter in this)
            {
                var def = parameter.Definition;
                var entry = ByteList.Create(new int[]{ withUserFlag(def.Subsystem), def.Parameter, (byte)parameter.ValueDefinition.Length });
                entry.AddRange(parameter.Value);
                array.AddRange(entry);
            }
           
            return array;
        }

        public override string ToString() => $"Write {Count} " + (IsUserParameter ? "User" : "Factory") + " Parameter";

        /// <summary>
        /// Both selections are computed once, from ParameterLookup.All, when the type is first
        /// used.
        /// </summary>
        static Selection userWriteSelection = ParameterLookup.All.Where(p => p.Access.UserWrite).AsSelection();

        static Selection writeSelection = ParameterLookup.All.Where(p => p.Access.Write).AsSelection();

    }


    public class ParameterPreset : IHasName, IHasValue<ParameterList>, IEntry
    {
        /// <summary>
        /// Each access builds a new preset, which also takes the next ID from the generator.
        /// </summary>
        public static ParameterPreset Empty => new ParameterPreset("", new ParameterList());
        private static IDGenerator IDgen = new IDGenerator();
        private static Selection writeOnlyParameter => ParameterLookup.Selections.WriteOnly;

       
        public bool IsUserPreset => Value.IsUserParameter;
        public Selection WriteableParameters { get; }
        public ParameterList Value { get; }
        public string Name { get; set; }

        /// <summary>
        /// By default, every parameter in the given list is a candidate for WriteableParameters.
        /// </summary>
        public ParameterPreset(string name, ParameterList value) : this(name,value, value.AsSelection())
        { }

        /// <summary>
        /// Every instance takes the next value from the shared static generator.
        /// </summary>
        public int ID { get; } = IDgen.Next;

        public ParameterPreset(string name, ParameterList value, Selection writeable)
        {
          
            
            Name = name;
            // Stores the WriteOnly() result named after the preset, not the list that was passed
            // in.
            Value = value.WriteOnly().Named(name);
            // Narrows the given selection to the parameters listed as write-only.
            WriteableParameters = writeable.IntersectSelections(writeOnlyParameter);
        }
    }
}
