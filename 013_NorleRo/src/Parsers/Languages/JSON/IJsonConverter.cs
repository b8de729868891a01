/*
 * Contract for turning a value of type TTarget into a JSONElement.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Reflection.Metadata;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reflexion;
using NorleRo.StringFormating;

namespace NorleRo.Parsers.Languages.JSON;

public interface IJsonConverter<TTarget>
{
    JSONElement JSONify(TTarget target);
}
