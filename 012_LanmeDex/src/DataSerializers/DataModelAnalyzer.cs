/*
 * Checks that a data model type can be built and pairs it with the byte-field type that parses its
 * pages. AnalyzeData takes that type from the model's generic base class. A single instance
 * ByteField field of another type replaces it. When no alignment is given, one is derived from the
 * summed byte positions, and create then tries both default constructors before returning an Info
 * record. Failures come back as messages in the Validation rather than as exceptions.
 */
using System.Reflection;
using LanmeDex.Data;
using LanmeDex.DataSerializers;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Formatters;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace LanmeDex.DataSerializers;

public sealed class DataModelAnalyzer
{
    /// <summary>
    /// Checks that the type derives from DRANOVEXData, finds its page field type, and works out an
    /// alignment when none is given. Failures return an error text.
    /// </summary>
    public Validation<Info> AnalyzeData(Type type, IPageAlignment Alignment = null)
    {
        if(!type.Is<DRANOVEXData>())
            return $"{type.FriendlyName()} must be of type {typeof(DRANOVEXData).FriendlyName()}";

        if (!tryGetFieldType(type, out Type fieldType))
            return $"{type.FriendlyName()} does not specifiy a underlying field type";

            // Instance ByteField fields whose type differs from the generic argument take its
            // place as the page parser.
            var overridenFields = type.GetFields<ByteField>(BindingFlagsSlim.Instance)
                .Where(p => p.FieldType != fieldType);

            if (overridenFields.Any())
            {
                // Two or more such fields are rejected rather than picking one.
                if(1 < overridenFields.Count())
                    return "Multiple overriden page parsers not supported";
                fieldType = overridenFields.First().FieldType;
            }
            
            if (Alignment == null)
            {
                // The data size is the total byte count over all positions of the field type;
                // positions of 4 and 2 bytes give 6.
                int dataSize = new ByteFieldPositionAnalyzer().GetBytePositions(fieldType).Sum(p => p.Count);
                Alignment = new PageAlignment() { DataSize = dataSize };
            }

            return create(type, fieldType, Alignment);
    }

    private Validation<Info> create(Type type, Type pageType, IPageAlignment alignment)
    {
        try
        {
            // Both instances exist only to prove that default constructors exist and are then
            // discarded; any exception becomes the constructor message.
            var model = (DRANOVEXData)Activator.CreateInstance(type);
            var pageDeserializer = Activator.CreateInstance(pageType);
        }
        catch
        {
            return $"{type.FriendlyName()} and {pageType.FriendlyName()} require a default constructor";
        }
        return new Info() { ModelType = type, PageType = pageType, PageAlignment = alignment };
    }

    public class Info 
    {
        public IPageAlignment PageAlignment { get; init; }
        public Type PageType { get; init; }
        public Type ModelType { get; init; }
    }

    /// <summary>
    /// Walks up the base classes, stopping at DRANOVEXData, until one has a generic argument; that
    /// argument is the page field type.
    /// </summary>
    private bool tryGetFieldType(Type samplerType, out Type fieldType)
    {
        Type baseType = samplerType;
        Type checkType = null!;
        while (baseType != null && baseType != typeof(DRANOVEXData))
        {
            // The nearest generic base class below DRANOVEXData supplies the field type; reaching
            // DRANOVEXData or the end of the chain without one fails.
            if (baseType.IsGeneric(out checkType, out fieldType) || baseType.IsGeneric(out fieldType))
            {
                return true;
            }
            baseType = baseType.BaseType;
        }
        fieldType = null;
        return false;
    }


    /// <summary>
    /// Orders properties so that those declared on base classes come first, recursing until the
    /// class directly below DRANOVEXData, whose properties keep their given order.
    /// </summary>
    private List<PropertyInfo> SortByInheritance(IEnumerable<PropertyInfo> typeproperties, Type parent)
    {
        if (parent.BaseType == null || parent.BaseType == typeof(DRANOVEXData))
            return typeproperties.ToList();
        var props = typeproperties.SplitOnPredicate(p => p.DeclaringType == parent, out var rest).ToList();
        var beginning = SortByInheritance(rest, parent.BaseType);
        beginning.AddRange(props);
        return beginning;
    }
}
