/*
 * Wraps System.Linq.Expressions factory calls for building blocks, field accesses, assignments and
 * method calls into expression trees.
 */
namespace NorleRo.Reflections;

using System.Linq.Expressions;
using Reflexion;

public class FieldExpressionConstructor
{
    //suite of functions to created expression trees
    public BlockExpression Block(ParameterExpression variable, IEnumerable<Expression> block) =>
        Expression.Block(new[] { variable }, block);
    public MemberExpression Field(Expression variable, string fieldName) => Expression.Field(variable, fieldName);
    public BinaryExpression Assign(ParameterExpression variable, Expression value) => Expression.Assign(variable, value);
    public BinaryExpression Assign(MemberExpression variable, Expression value) => Expression.Assign(variable, value);
    /// <summary>
    /// Finds the method by name with Type.GetMethod and builds a static call from it. An overloaded
    /// name makes GetMethod throw AmbiguousMatchException.
    /// </summary>
    public MethodCallExpression Call(Type MethodClass, string methodName, Expression argument) =>
        Expression.Call(MethodClass.GetMethod(methodName), argument);
    public MethodCallExpression Call(Type MethodClass, string methodName, Expression argument, Expression argument2) =>
        Expression.Call(MethodClass.GetMethod(methodName), argument, argument2);
}
