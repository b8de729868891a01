/*
 * Builds, by reflection, a description of a DRANOVEXData type's public properties: a column list
 * of display names and types, and a function that reads the same properties from an instance as
 * one row. Properties whose type is an IPageAlignment are left out of both, so columns and row
 * values line up by position. The extension method runs the analysis on an object's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanmeDex.Data;
using NorleRo.Attributes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Reflexions;

namespace LanmeDex.Serializers;

public record VASDataContentSerializer(Type SerializedType)
{
    private readonly Type serializedType = SerializedType;
    readonly List<NamedValue<Type>> properties = new();
    /// <summary>
    /// The default yields an empty row, which is what non-DRANOVEXData types keep.
    /// </summary>
    private readonly Func<DRANOVEXData, IEnumerable<object>> rowSerializer = _ => Enumerable.Empty<object>();

    public Type SerializedType
    {
        get => serializedType;
        init => serializedType = value;
    }

    public List<NamedValue<Type>> Properties
    {
        get => properties;
        init => properties = value;
    }

    public IEnumerable<object> SerializeRow(DRANOVEXData data) => RowSerializer(data);

    internal Func<DRANOVEXData, IEnumerable<object>> RowSerializer
    {
        get => rowSerializer;
        init => rowSerializer = value;
    }
};

public static class VASDataContentSerializerExtensions
{
    /// <summary>
    /// Runs a fresh analysis on every call, and no result is cached.
    /// </summary>
    public static VASDataContentSerializer GetContentSerializer(this DRANOVEXData data) => analyzer.Analyze(data.GetType());
    static VASDataContentAnalyzer analyzer = new VASDataContentAnalyzer();
}

public class VASDataContentAnalyzer
{
    protected virtual IEnumerable<PropertyInfo> FilterProperties(Type type, IEnumerable<PropertyInfo> publicProperties) => publicProperties;

    public VASDataContentSerializer Analyze(Type someType)
    {
        // Other types get a serializer with no properties and the empty default row.
        if (!someType.Is<DRANOVEXData>()) return new VASDataContentSerializer(someType);

        Type type = someType;
        IEnumerable<PropertyInfo> publicProps = type.GetProperties(NorleRo.Reflexion.BindingFlagsSlim.Public);
        publicProps = FilterProperties(someType, publicProps);

        // This is a lazy query that is enumerated once for Properties and once for the getters.
        // Both passes apply the same filter, so column i names the value at row position i.
        var queryStructures = publicProps.WhereNotPredicate(structureProperties);

        Func<PropertyInfo, NamedValue<Type>> selector = info =>
        {
            // A DisplayAttribute name takes precedence over the property name.
            if (info.TryGetAttribute(out DisplayAttribute display)) 
                return new NamedValue<Type>(display.Name, info.PropertyType);
            else 
                return new NamedValue<Type>(info.Name, info.PropertyType);
        };

        rowSerializer serializer = constructSerializer(queryStructures);

        return new VASDataContentSerializer(type) 
        {
            Properties = queryStructures.Select(selector).ToList(),
            RowSerializer = (data) => serializer(data)
        };
    }




    private rowSerializer constructSerializer(IEnumerable<PropertyInfo> props)
    {
        Func<PropertyInfo, Func<DRANOVEXData, object>> selector = info => data => info.GetValue(data);
        var getters = props.Select(selector);

        // The getters are re-enumerated on each iteration, so every pass reads current values from
        // data.
        return (DRANOVEXData data) => getters.Select(del => del(data));
    }

    private Predicate<PropertyInfo> structureProperties = info => info.PropertyType.Is<IPageAlignment>();

    private delegate IEnumerable<object> rowSerializer(DRANOVEXData data);
}
