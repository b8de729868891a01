/*
 * Builds and caches, per ByteField subtype, a ByteFieldCtor that can create instances, fill them
 * from a ByteArray and write them back out. CreateConstructor checks the shared cache, checks that
 * the type is a ByteField with a working parameterless constructor, then calls createConstructor.
 * createConstructor works out the byte layout, either from declared BytePositionAttributes or from
 * field order, and the total length. It hands the layout to the setter, getter and documentation
 * compilers and wraps their lambdas. Only successful results are cached, so a failing type is
 * analysed again on every call.
 */
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Reflexion;

namespace NorleRo.Analyzers.ByteFields;

public sealed class ByteFieldAnalyzer
{
    /// <summary>
    /// Pairs the analysed type with its ordered byte positions; this is the single input all three
    /// compilers receive.
    /// </summary>
    internal sealed record output(Type ByteField, List<ByteFieldPosition> Members);
    /// <summary>
    /// Static, so the cache is shared by every analyzer instance; a type's layout is computed once
    /// per process.
    /// </summary>
    private static IDictionary<Type, ByteFieldCtor> precompiled = new ConcurrentDictionary<Type, ByteFieldCtor>();
    private static readonly ByteFieldPositionAnalyzer PositionAnalyzer = new ByteFieldPositionAnalyzer();
    private static readonly PageDataDocumentationAnalyzer pageinfo = new PageDataDocumentationAnalyzer();    

    private static readonly ByteFieldAccessCompiler.Setter setterExpressions = new();
    private static readonly ByteFieldAccessCompiler.Getter getterExpresions = new();

    public Validation<ByteFieldCtor> CreateConstructor(Type type)     
    {
        if (precompiled.TryGetValue(type, out var constructor))
        {
            return constructor;
        }

        if (!type.Is<ByteField>())
        {
            return "Invalid Sample Type Argument (" + type.Name + ")";
        }

        var CreateNew = 
            () =>
            (ByteField)Activator.CreateInstance(type)!;
        try
        {
            // Builds one throwaway instance so that a missing or throwing constructor is reported
            // now, not on first use; any exception gives the same message.
            CreateNew();
        }
        catch 
        {
            return "Invalid Type Constructor (missing default ctor)";
        }

        var result = createConstructor(type, CreateNew);
        
        if (result.Success == true)
        {
            precompiled.AddOrUpdate(type, (ByteFieldCtor)result);
        }

        return result;
    }

    internal Validation<ByteFieldCtor> createConstructor(Type type, 
        Func<ByteField> CreateNew)
    {
        var positions = new List<ByteFieldPosition>();
        // ByteStruct types always use plain field order; other types use attributes, and fall back
        // to field order when no field has a BytePositionAttribute.
        if (type.TryGetAttribute<ByteStructAttribute>(out var structAttribute))
        {
            positions = readPositionsAsIs(type).ToList();
        }
        else
        {
            positions = PositionAnalyzer.GetBytePositions(type);
        }

        if (positions.Count == 0)
        {
            positions = readPositionsAsIs(type).ToList();
        }

        var output = new ByteFieldAnalyzer.output(type, positions);

        // The end of the furthest field, e.g. positions (0,4) and (4,2) give 6; Max needs at least
        // one position, as it throws on an empty list.
        int definedLength = positions.Select(p => p.Start + p.Count).Max();

        // An explicit FieldSizeAttribute replaces the computed length even when it is smaller or
        // larger.
        if (type.TryGetAttribute<FieldSizeAttribute>(out var size))
        {
            definedLength = size.TotalSize;
        }

        var setterLambda = setterExpressions.CompileSetter(output, out var _, out var errors);

        var documentation = pageinfo.CompileExtractor(output, definedLength, out var outputerrors);

        // Compiler errors are only logged at debug level; the ctor is still built and returned.
        if (errors.Any())
        {
            Log.Debug("Setter Errors for " + type.Name + " : " 
                + string.Join(",", errors.Select(f => f.Item1 + " (" + f.Item2 + ")")));
        }

        if (outputerrors.Any())
        {
            Log.Debug("Setter Info Errors for " + type.Name + " : " 
                + string.Join(",", outputerrors.Select(e => e.Message)));
        }        

        // Wraps the compiled setter so any failure reaches the caller as a SerializationException
        // naming the type.
        var Setter = 
            (ByteArray arr, ByteField instance) =>
            {
                try
                {
                    setterLambda(arr, instance);
                }
                catch (Exception ex)
                {
                    throw new SerializationException("Error serializing " + type.Name, ex);
                }
            };

        var getterLambda = getterExpresions.CompileGetter(output, out var _, out var getteroutputerrors);

        if (getteroutputerrors.Any())
        {
            Log.Debug("Getter Errors for " + type.Name + " : "
                + string.Join(",", getteroutputerrors));
        }

        var Serializer = (ByteField field) 
            => 
            {
                try
                {
                    // Each call allocates a fresh buffer of definedLength, which the compiled
                    // getter then fills from the field.
                    var arr = new ByteArray(definedLength).Edit();
                    getterLambda(field, arr);
                    return (ByteArray)arr;
                }
                catch (Exception ex)
                {
                    throw new SerializationException("Error deserializing " + type.Name, ex);
                }
            };
    
        return new ByteFieldCtor()
        {
            ItemLength = definedLength,
            CreateNew = CreateNew,
            Setter = Setter,
            Serializer = Serializer,
            PageType = type,
            Documentation = documentation
        };
    }

    /// <summary>
    /// Lays fields out back to back in GetFields order, starting at 0. For example, an int, a
    /// ushort and a byte give (0,4), (4,2) and (6,1). A BytePositionAttribute adds only its
    /// ByteCount here, and its start is ignored. The method is a lazy iterator, so an unsupported
    /// field throws only when it is enumerated, at the ToList in createConstructor.
    /// </summary>
    public IEnumerable<ByteFieldPosition> readPositionsAsIs(Type type)
    {
        var offset = 0;
        // The lambda captures offset, so each call returns the current start and then advances it
        // by the field's size.
        var inc = 
            (int count, FieldInfo info) =>
            {
                var pos = new ByteFieldPosition(info, offset, count);            
                offset = offset + count;
                return pos;
            };

        foreach (var field in type.GetFields(BindingFlagsSlim.Public))
        {                 
            var FieldType = field.FieldType;

            if (FieldType == typeof(int) || FieldType == typeof(uint))
            {
                yield return inc(4, field);
            }
            else if (FieldType == typeof(ushort) || FieldType == typeof(short))
            {
                yield return inc(2, field);
            }
            else if (FieldType == typeof(byte) || FieldType == typeof(sbyte) || FieldType == typeof(char))
            {
                yield return inc(1, field);
            }
            else if (field.TryGetAttribute<BytePositionAttribute>(out var pos)) 
            {
                yield return inc(pos.ByteCount, field);
            }
            else
            {
                throw new Exception($"unsupported field type {field.Name} {FieldType.Name} in {type.Name}");
            }  
        } 
    }
}

public sealed record ByteFieldPosition(FieldInfo Info, int Start, int Count) 
{
    public FieldInfo Info { get; init; } = Info;
    public int Start { get; init; } = Start;
    public int Count { get; init; } = Count;    
    /// <summary>
    /// Little endian unless set; only ByteFieldPositionAnalyzer sets it, from the attribute.
    /// </summary>
    public Endian Endian { get; init; } = Endian.Little;
}
