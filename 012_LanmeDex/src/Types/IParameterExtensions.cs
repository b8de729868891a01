using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Parameters;

namespace LanmeDex.Types
{
    /// <summary>
    /// The Cast and Edit methods build new Parameter objects from a transformed value rather than
    /// changing the source.
    /// </summary>
    public static class IParameterExtensions
    {
        #region Feature Parameter Casting
        /// <summary>
        /// Converts a IParamenter to a parameter with the Generic paramter, Casted by the <paramref name="transform"/> delegate
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="self"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static Parameter<TResult> Cast<TSource, TResult>(this Parameter<TSource> self, NorleRo.Types.Cast<TSource, TResult> transform)
            => new(self, transform(self.Value));

        /// <summary>
        /// Adds a typed Parameter to a valueless <see cref="Parameter"/>
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="self"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Parameter<TValue> AddValue<TValue>(this Parameter self, TValue value)
            => new(self, value);
        /// <summary>
        /// Converts the values of all parameters, using the <paramref name="transform"/> delegate
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <typeparam name="TValue2"></typeparam>
        /// <param name="self"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static IEnumerable<Parameter<TValue2>> Edit<TValue,TValue2>(this IEnumerable<Parameter<TValue>> self, NorleRo.Types.Cast<TValue,TValue2> transform)
            => self.Select((param) => param.Cast(transform));
        #endregion

        #region Parameter100Serializer

        /// <summary>
        /// collects all <see cref="Parameter{ParameterValue}"/>
        /// in a <see cref="ParameterList"/>
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static ParameterList AsParameterList(this IEnumerable<Parameter<ParameterValue>> self)
            => new (self, false);
        #endregion
    }
}
