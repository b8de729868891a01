/*
 * Defines a parser class that is constructed from a type and a field name.
 */
using System;

namespace NorleRo.Reflexion;

public class BaseClassFieldParser
{
    public BaseClassFieldParser(Type type, string fieldName) { }
}
