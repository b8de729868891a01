using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace NorleRo.Parsers.RazorPages;

/// <summary>
/// The Razor Pages engine evaluates @if conditions as interpreted C# snippets. 
/// There isn’t an automatic way to let it “skip” an invalid condition because it expects valid C# code.
/// </summary>
public sealed class ExpressionCompiler
{
    /// <summary>
    /// Parameters are named State and query. Tokens starting with "State." bind to the first, and
    /// any other dotted token binds to the query.
    /// </summary>
    public static Func<TState, TQuery, bool> CompileExpression<TState, TQuery>(string expression)
    {
        var paramState = Expression.Parameter(typeof(TState), "State");
        var paramQuery = Expression.Parameter(typeof(TQuery), "query");

        var body = ParseExpression(expression, paramState, paramQuery); // your custom parser

        return Expression.Lambda<Func<TState, TQuery, bool>>(body, paramState, paramQuery).Compile();
    }

    private static Expression ParseExpression(string expression, ParameterExpression stateParam, ParameterExpression queryParam)
    {
        // This greatly simplifies expressions like @if (State.CheckedIn == false && query.Source == null)
        // Suppose you have an expression:
        // string longExpr = "State.CheckedIn == false && query.Source == null";

        // 1. Split into tokens:
        var tokens = expression.Split([' '], StringSplitOptions.RemoveEmptyEntries);
        // tokens => [ "State.CheckedIn", "==", "false", "&&", "query.Source", "==", "null" ]

        // 2. Parse tokens into an Expression tree. For Example:
        var stack = new Stack<Expression>();
        var ops = new Stack<string>();

        foreach (var token in tokens)
        {
            // An operator first applies the pending operators of equal or higher precedence
            // (== and != bind tighter than &&, and && tighter than ||), then waits for its right operand.
            if (token == "&&" || token == "||" || token == "==" || token == "!=")
            {
                while (ops.Count > 0 && Precedence(ops.Peek()) >= Precedence(token))
                    Apply(stack, ops.Pop());
                ops.Push(token);
            }
            else if (token.Contains('.'))
            {
                // Build member expression (State.CheckedIn)
                stack.Push(BuildMemberExpression(token, stateParam, queryParam));
            }
            else if (token == "true" || token == "false")
            {
                // Tokens that are not operators, dotted names, true/false or null are skipped.
                stack.Push(Expression.Constant(bool.Parse(token)));
            }
            else if (token == "null")
            {
                stack.Push(Expression.Constant(null));
            }
        }

        while (ops.Count > 0)
            Apply(stack, ops.Pop());

        // The result is the top of the stack. Pop on an empty stack throws
        // InvalidOperationException, and the lambda needs a bool body.
        return stack.Pop();
    }



    private static int Precedence(string op) => op == "||" ? 1 : op == "&&" ? 2 : 3;

    private static void Apply(Stack<Expression> stack, string op)
    {
        var right = stack.Pop();
        var left = stack.Pop();
        if (op == "&&") { stack.Push(Expression.AndAlso(left, right)); return; }
        if (op == "||") { stack.Push(Expression.OrElse(left, right)); return; }
        if (right is ConstantExpression { Value: null }) right = Expression.Constant(null, left.Type);
        else if (right.Type != left.Type) right = Expression.Convert(right, left.Type);
        stack.Push(op == "==" ? Expression.Equal(left, right) : Expression.NotEqual(left, right));
    }

    private static Expression BuildMemberExpression(string token, ParameterExpression stateParam, ParameterExpression queryParam)
    {
        // The first segment only picks the parameter. "State.A.B" becomes State.A.B.
        var paramExpr = token.StartsWith("State.") ? stateParam : queryParam;

        var parts = token.Split('.');
        Expression expr = paramExpr;
        foreach (var part in parts.Skip(1))
        {
            // PropertyOrField throws ArgumentException when the member does not exist.
            expr = Expression.PropertyOrField(expr, part);
        }

        return expr;
    }
}
