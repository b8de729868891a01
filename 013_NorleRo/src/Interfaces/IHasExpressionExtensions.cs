/*
 * Lists an object's fields found with BindingFlagsSlim.Private as (name, Expression) pairs,
 * dropping a trailing "Expr" from each name, so a field filterExpr is reported as filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NorleRo.Classes;
using NorleRo.Reflexions;
using NorleRo.Reflexion;

namespace NorleRo.Interfaces
{
    public static class IHasExpressionExtensions
    {
        public static IEnumerable<(string ExpressionType, Expression expr)> GetClassExpressions( this IHasExpressions self )
        {
            var info = self.GetType().GetFields( BindingFlagsSlim.Private);
            Func<string, string> getName = name => name.EndsWith("Expr") ? name.Substring(0, name.Length - "Expr".Length) : name;
            // Select is lazy, so fields are read on enumeration; a field whose value is not an
            // Expression throws InvalidCastException.
            return info.Select(p => (getName(p.Name), (Expression)p.GetValue(self)!));
        }
    }
}
