/*
 * Builds an expression tree that converts a parameter of one generic type to another and returns
 * the tree's text instead of compiling it.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace NorleRo.Expressions
{
    public class ExpressionGenerator
    {
        public string CastFirstToSecond<Tone, Ttwo>()
        {
            var input = Expression.Parameter(typeof(Tone), "baseClass");

            var castedInput = Expression.Variable(typeof(Ttwo), "casted");
            // Expression.Convert throws when no conversion exists between the two types, so the
            // method fails here before any text is produced.
            var cast = Expression.Convert(input, typeof(Ttwo));
            var casted = Expression.Assign(castedInput, cast);

            return Expression.Block(
                [castedInput],
                [casted, casted]).ToString();


        }
    }
}
