/*
 * Compiles expression-tree delegates that move member values between a byte buffer and an instance
 * of an analyzed byte-field class. Both builders walk the analyzer's member positions and first
 * cast the ByteField argument to the concrete class. For each member they pick a FastArraySetter
 * or FastArrayExtractor method by field type, byte count and endian, and emit one call at the
 * member's start offset. Members with no matching method are reported through an out list and left
 * out of the delegate. The uncompiled lambda is also handed back so callers can inspect it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using NorleRo.Classes;
using NorleRo.Reflections;
using NorleRo.Types;
using NorleRo.Classes.DataArray;

namespace NorleRo.Analyzers.ByteFields
{
    static class ByteFieldAccessCompiler
    {
        private static Delegate _Set => FastArraySetter.GetFunctionName;
        private static Delegate _Get => FastArrayExtractor.GetFunctionName;

        /// <summary>
        /// Retrieves the data from the byte fields
        /// </summary>
        public class Getter
        {
            /// <summary>
            /// Returns a delegate that writes each supported member of the given instance into the
            /// ByteList at that member's Start. The out expression is the uncompiled lambda, and
            /// invalidPositions lists members whose type, count and endian match no FastArraySetter
            /// method.
            /// </summary>
            public Action<ByteField, ByteList> CompileGetter(ByteFieldAnalyzer.output type, out Expression resultExpression, out List<ByteFieldPosition> invalidPositions)
            {
                invalidPositions = new List<ByteFieldPosition>();

                var Array = Expression.Parameter(typeof(ByteList), "array");
                var input = Expression.Parameter(typeof(ByteField), "input");
                var instance = Expression.Variable(type.ByteField, "instance");

                // The conversion throws at run time if input is not of type.ByteField; the
                // assignment's value is the cast instance, which is why it can serve as the target
                // of each field access below.
                var cast = Expression.Assign(instance, Expression.Convert(input, type.ByteField));

                List<Expression> Expressions = new();

                foreach (var member in type.Members)
                {
                    var field = member.Info.FieldType;

                    var memberAccess = Expression.Convert(
                        Expression.Field(cast, member.Info),
                        field);

                    // On success the result carries the method name, and that method is called as
                    // (array, start, value).
                    var getterName = FastArraySetter.GetFunctionName(field, member.Count, member.Endian);

                    if (getterName.Success)
                    {
                        var writeBytes = Expression.Call(
                            typeof(FastArraySetter).GetMethod(getterName.Value),
                            Array,
                            Expression.Constant(member.Start),
                            memberAccess);

                        Expressions.Add(writeBytes);
                    }
                    else
                    {
                        // An unsupported member is only recorded, not fatal, so the delegate still
                        // writes every other member.
                        invalidPositions.Add(member);
                    }
                }

                // The outer block declares instance as its local; the inner block holds the writes
                // in member order.
                var block = Expression.Block(new ParameterExpression[] { instance }, new Expression[]
                {
                    cast,
                    Expression.Block(Expressions)
                });

                var exp = Expression.Lambda<Action<ByteField, ByteList>>(block, input, Array);

                resultExpression = exp;
                return exp.Compile();
            }
        }

        /// <summary>
        /// Sets the data of the byte fields
        /// </summary>
        internal sealed class Setter
        {
            static FieldExpressionConstructor ex = new FieldExpressionConstructor();

            /// <summary>
            /// Convenience overload that discards the built expression and the list of rejected
            /// members.
            /// </summary>
            public Action<ByteArray, ByteField> CompileSetter(ByteFieldAnalyzer.output type)
            {
                return CompileSetter(type, out _, out _);
            }

            /// <summary>
            /// Returns a delegate that reads each supported member out of the ByteArray and assigns
            /// it to the matching field of input. Rejected members come back as (field name,
            /// message) pairs.
            /// </summary>
            public Action<ByteArray, ByteField> CompileSetter(ByteFieldAnalyzer.output type, out Expression call, out List<(string name, string exceptionMessage)> invalidPositions)
            {
                invalidPositions = new();

                var Array = Expression.Parameter(typeof(ByteArray), "array");
                var consumer = Expression.Parameter(typeof(Action<ByteField>), "consumer");
                var input = Expression.Parameter(typeof(ByteField), "input");
                var instance = Expression.Variable(type.ByteField, "instance");

                var cast = Expression.Assign(instance, Expression.Convert(input, type.ByteField));
                // The cast goes first so the instance local holds the converted input before any
                // field assignment runs.
                List<Expression> Expressions = new List<Expression>() { cast };

                foreach (var member in type.Members)
                {
                    var field = member.Info.FieldType;

                    MethodCallExpression? instance_extractor = null;

                    // A byte[] field receives the Count bytes starting at Start, produced by
                    // FastArrayExtractor.ToArray.
                    if(field == typeof(byte[]))
                    {
                        instance_extractor = Expression.Call(
                            typeof(FastArrayExtractor).GetMethod(nameof(FastArrayExtractor.ToArray)),
                            Array,
                            Expression.Constant(member.Start),
                            Expression.Constant(member.Count));
                    }
                    else if (field == typeof(ByteArray))
                    {
                        instance_extractor = Expression.Call(
                            Array,
                            typeof(ByteArray).GetMethod(nameof(ByteArray.Slice)),
                            Expression.Constant(member.Start),
                            Expression.Constant(member.Count));
                    }
                    else if (field == typeof(string))
                    {
                        // A string field is decoded from its Count-byte slice with
                        // ToAnsiString(true), the same call PageDataDocumentationAnalyzer uses for
                        // string members.
                        var stringBytes = Expression.Call(
                            Array,
                            typeof(ByteArray).GetMethod(nameof(ByteArray.Slice)),
                            Expression.Constant(member.Start),
                            Expression.Constant(member.Count));

                        instance_extractor = Expression.Call(
                            typeof(ByteArrayExtensions).GetMethod(nameof(ByteArrayExtensions.ToAnsiString)),
                            stringBytes,
                            Expression.Constant(true));
                    }
                    else
                    {
                        // Every other type must match an extractor by type, byte count and endian.
                        // The chosen method takes only the array and start, because the width is
                        // fixed by which method was picked.
                        var fastArrayExtractor = FastArrayExtractor.GetFunctionName(field, member.Count, member.Endian);

                        if(fastArrayExtractor.Success)
                        {
                            instance_extractor = ex.Call(typeof(FastArrayExtractor), (string)fastArrayExtractor, Array, Expression.Constant(member.Start));
                        }
                        else
                        {
                            // The lookup's exception message is kept so callers can see why the
                            // member was rejected, and continue skips the assignment for it.
                            invalidPositions.Add((member.Info.Name, fastArrayExtractor.Exception.Message));
                            continue;
                        }
                    }

                    // The field is looked up by name on the concrete type held by instance.
                    var assignment = ex.Assign(ex.Field(instance, member.Info.Name), instance_extractor);

                    Expressions.Add(assignment);
                }


                var parseManifest = ex.Block(instance, Expressions);

                // Parameter order here is (array, input), the reverse of the Getter's (input,
                // array).
                var Extractor_Expression = Expression.Lambda<Action<ByteArray, ByteField>>(parseManifest, Array, input);

                call = Extractor_Expression;

                return Extractor_Expression.Compile();
            }
        }
    }
}
