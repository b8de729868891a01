/*
 * Container for an empty marker attribute, ImplicitCastAttribute, which carries no data.
 */
using System;
namespace NorleRo.Classes;
public static class Marker
{
    public class ImplicitCastAttribute : Attribute
    {
    }
}
