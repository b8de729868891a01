/*
 * Base for log entries backed by a page data model of type TPageDataType. Serialize builds a fresh
 * instance of the runtime type from the first DataSize bytes of an array. The entry size comes
 * from DataInfo, which is read by reflection from a private field named _data and cached.
 */
using System;
using System.Linq;
using LanmeDex.Models.Data;
using LanmeDex.Serialization;
using LanmeDex.VASDeviceData.BaseTypes;
using NorleRo.Classes;
using NorleRo.Helpers;
using NorleRo.Reflexions;

namespace LanmeDex.Data;

public abstract class VASSerializableData<TPageDataType> : DRANOVEXData
    where TPageDataType : PageDataBaseType, new()
{
    protected TPageDataType ec;

    private IPageAlignment _dataInfo;
    public override IPageAlignment DataInfo
    {
        get
        {
            // Cached after the first non-null lookup; a null result is looked up again on every
            // access.
            if (_dataInfo == null)
                _dataInfo = getRuntimeInfo();

            return _dataInfo;
        }
    }

    private IPageAlignment getRuntimeInfo() => PropertyHelpers.GetPrivateFieldValue<IPageAlignment>(this, "_data");

    private BytePositionSerializer serializer = new BytePositionSerializer();

    public VASSerializableData() => ec = createData();

    private TPageDataType createData()
    {
        return (TPageDataType)Activator.CreateInstance(typeof(TPageDataType));
    }

    public VASSerializableData(TPageDataType pageData)
    {
        ec = pageData;
    }

    public override DRANOVEXData Serialize(ByteArray array)
    {
        // Arrays shorter than one entry return null instead of a partial entry.
        if (array.Count() < DataInfo.DataSize)
            return null;

        var bytes = array.Take(DataInfo.DataSize).ToArray();
        // Needs a public parameterless constructor on the runtime type.
        var instance = Activator.CreateInstance(GetType());
        var data = getDataField(GetType(), instance);

        serializer.Serialize(ref data, (ByteArray)bytes, DataInfo.DataSize);

        return (DRANOVEXData)instance;
    }

    private TPageDataType getDataField(Type type, object instance)
    {
        // Looks for a field whose type is exactly TPageDataType, moving to the base type when the
        // current type has none.
        var fields = type.GetFields(BindingFlagsSlim.Instance);
        var field = fields.Where(f => f.FieldType == typeof(TPageDataType)).FirstOrDefault();

        if (field != null)
            return (TPageDataType)field.GetValue(instance);

        return getDataField(type.BaseType, instance);
    }

    public virtual void onInitialization()
    {
    }

    public override ByteArray Deserialize(DRANOVEXData data)
    {
        return new ByteArray();
    }
}
