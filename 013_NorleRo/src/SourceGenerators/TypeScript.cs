/*
 * Generates TypeScript declarations from CLR types by reflection. DocumentObject emits a namespace
 * holding a type alias for the given type, with one line per public property. Primitive-like
 * properties map to number, string or boolean. Every other property type is collected and emitted,
 * together with the types it references in turn, as enums or type aliases inside a helper
 * namespace. MapType separately classifies a type into a typeMap record, handling arrays, generic
 * lists and nullability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Attributes;
using System.Reflection;
using NorleRo.Classes;
using NorleRo.Extensions;
using System.Data;
using NorleRo.EnumHelpers;
using NorleRo.Types.Integer;

namespace NorleRo.SourceGenerators
{
	public static class TypeScript
	{
		public class typeMap
		{
			public Type innerType;
			public string typeScriptName;
			public bool isPrimitive;
			public bool isArray;
			public bool isNumber;
			public bool isNullable;
		}


		/// <summary>
		/// Builds a primitive mapping for the type. isArray and isNullable stay false until _Array
		/// or _Nullable change them.
		/// </summary>
		static typeMap _Primitive(this Type self, string name, bool isNumber = false) =>
			new()
			{
				typeScriptName = name,
				isPrimitive = true,
				innerType = self,
				isNumber = isNumber
			};
		/// <summary>
		/// Copies the element mapping into a new instance with "[]" appended. isNullable is not
		/// copied, so callers reapply it with _Nullable.
		/// </summary>
		static typeMap _Array(this typeMap self)
			=> new()
			{
				isArray = true,
				isNumber = self.isNumber,
				isPrimitive = self.isPrimitive,
				innerType = self.innerType,
				typeScriptName = self.typeScriptName + "[]"
			};
		/// <summary>
		/// Mutates the given instance rather than copying it, then returns it for chaining.
		/// </summary>
		static typeMap _Nullable(this typeMap self, bool nullable)
		{
			self.isNullable = nullable;
			return self;
		}

		public sealed class Generator
		{
			/// <summary>
			/// Builds the alias header. For example, name "Foo", nameSpace "_" and export true give
			/// "export type _.Foo = ".
			/// </summary>
			public SourceNode.Block Type(string name, bool export = true, string nameSpace = "")
			{
				var ret = name + " = ";
				if (nameSpace != "")
					ret = nameSpace + "." + ret;
				ret = "type " + ret;
				if (export)
					ret = "export " + ret;
				return new SourceNode.Block(ret);
			}

			public SourceNode.Block Namespace(string name, bool export = true)
			{
				var ret = "namespace " + name;
				if (export)
					ret = "export " + ret;
				return new SourceNode.Block(ret);
			}

			public SourceNode.Line Property(PropertyInfo property, string propertyType, bool commentSourceType = false, bool isArray = false, string nameSpace = "", string comment = "")
			{
				var propertyText = property.Name;
				var nullable = property.IsNullable(out var innerType);
				if (nullable)
					propertyText += "?";
				propertyType = nameSpace != "" ? nameSpace + "." + propertyType : propertyType;
				if (property.PropertyType.IsEnum)
					propertyText += " : `${" + propertyType + "}`";
				else propertyText += " : " + propertyType;
				if (isArray)
					propertyText += "[]";
				if (commentSourceType)
				{
					var myType = innerType ?? property.PropertyType;
					 propertyText += " /*" + myType.Name + "*/";
				}

				propertyText += ";";
				if (comment != "")
					propertyText += "\t\t// Note: " + comment;
				return new SourceNode.Line(propertyText);
			}


		}

		public sealed class ObjectDocumentation
		{

			static readonly Generator gen = new Generator();
			/// <summary>
			/// Shared instance that exports its output and puts helper types in the namespace "_".
			/// </summary>
			public static ObjectDocumentation Default { get; } = new ObjectDocumentation() { HelperNamespace = "_", DoExport = true };
			public bool DoExport { get; set; } = true;
			/// <summary>
			/// Types matching this predicate are not queued for a further round of helper
			/// generation. It is applied only to the types found inside helper types, not to those
			/// found directly on the documented type.
			/// </summary>
			public System.Predicate<Type> IsKnown { get; set; } = _ => false;

			public string HelperNamespace { get; init; } = "_";

			/// <summary>
			/// Result shape: an exported "&lt;Name&gt;_documentation" namespace that contains the
			/// type alias, followed by a non-exported helper namespace when any property type is
			/// not primitive.
			/// </summary>
			public SourceNode.Block DocumentObject(Type type)
			{
				var ret = gen.Namespace(type.Name + "_documentation", DoExport);
				ret.AddComment("References:", type.FullName);
				var block = gen.Type(type.Name, export: DoExport);
				block.AddEmptyLinesBefore(1);
				block.AddEmptyLinesAfter(2);
				// HelperNamespace is passed as the prefix, so non-primitive properties reference
				// types such as "_.Address" that are defined in the helper namespace below.
				var properties = GenerateProperties(type, out var unreferenced, HelperNamespace);
				block.AddRange(properties);
				ret.Add(block);
				if (unreferenced.Any())
				{
					var done = new List<Type>();
					var _uknownInnerTypes = gen.Namespace(HelperNamespace, false);
					// Helper types are generated with an empty prefix because they are declared
					// inside the helper namespace itself.
					_uknownInnerTypes = GenerateHelperNamespace(_uknownInnerTypes, unreferenced, "", ref done);
					_uknownInnerTypes.AddComment("subtypes referenced in model");
					ret.Add(_uknownInnerTypes);
				}
				return ret;
			}

			/// <summary>
			/// Emits enums and type aliases into the block for each type not yet in done, then
			/// recurses on the types those aliases reference. Because each type is added to done
			/// after its references are queued, a type that refers to itself, or a cycle of types,
			/// is still emitted only once, and the recursion stops when a round queues nothing new.
			/// </summary>
			public SourceNode.Block GenerateHelperNamespace(SourceNode.Block block, List<Type> unreferenced, string nameSpace, ref List<Type> done)
			{
				// A local reference is needed because a ref parameter cannot be captured; the lazy
				// filter then also skips types added to done inside the loop.
				var _done = done;
				var undone = unreferenced.Where(t => !_done.Contains(t));

				var addLater = new List<Type>();
				foreach (var unReferenced in undone)
				{
					if (unReferenced.IsEnum)
					{
						var enumCode = GenerateEnum(unReferenced, true);
						block.Add(enumCode);
					}
					else
					{
						var type = gen.Type(unReferenced.Name, true, nameSpace);
						var properties = GenerateProperties(unReferenced, out var subunreferenced, nameSpace);
						type.AddRange(properties);
						type.AddEmptyLinesAfter(1);
						addLater.AddRange(subunreferenced.WhereNotPredicate(IsKnown));
						block.Add(type);
					}
					done.Add(unReferenced);
				}
				if (addLater.Count > 0)
					block = GenerateHelperNamespace(block, addLater, nameSpace, ref done);
				return block;
			}

			/// <summary>
			/// Emits a string enum in which each member's value equals its name. Every member keeps
			/// its trailing comma.
			/// </summary>
			public SourceNode.Line GenerateUnionEnum(Type enumtype, bool export = true)
			{
				var names = Enums.GetNames(enumtype);
				var header = "enum " + enumtype.Name;
				if (export)
					header = "export " + header;
				var outer = new SourceNode.Block(header);
				var members = names.Select(name => new SourceNode.Line(name + " = '" + name + "',")).ToList();
				outer.BlockLines.AddRange(members);
				return outer;
			}
			public SourceNode.Line GenerateEnum(Type enumtype, bool export = true)
			{
				var names = Enums.GetNames(enumtype);
				var values = Enums.GetValues(enumtype);
				// True when the values are exactly 0, 1, 2 and so on in order. Then plain names
				// are enough. Otherwise each member gets an explicit hex value of at least two
				// digits, e.g. 16 becomes "0x10".
				var hasOptimalValues = values.Count.AsRange(0).SequenceEqual(values);
				var header = "enum " + enumtype.Name;
				if (export)
					header = "export " + header;

				var outer = new SourceNode.Block(header);
				var members = (hasOptimalValues ?
					names.Select(name => new SourceNode.Line(name + ",")) :
					names.Zip(values).Select(name => new SourceNode.Line($"{name.First} = 0x{name.Second:x2},"))
				).ToList();
				if (members.Count > 0)
				{
					var last = members.Last();
					// Removes the trailing comma from the last member only.
					last.Text = last.Text.Trim(',');
				}
				outer.AddRange(members);
				return outer;
			}

			/// <summary>
			/// Same mapping as the overload below, but the prefix for each non-primitive type comes
			/// from the callback, and referenced types are not collected.
			/// </summary>
			public List<SourceNode.Line> GenerateProperties(Type type, Func<Type, string> getNamespace)
			{
				var ret = new List<SourceNode.Line>();
				foreach (var prop in type.GetProperties(BindingFlagsSlim.Public))
				{
					var propType = prop.PropertyType;
					var isArray = IsArray(propType, out var arrayType);
					propType = isArray ? arrayType! : propType;
					propType = Nullable.GetUnderlyingType(propType) ?? propType;
					string comment = "";
					if (prop.TryGetAttribute(out CommentAttribute c))
						comment = c.Comment[0];
					if (IsPrimitive(propType, out var tsPrimitive))
					{
						// For number- and date-mapped types the CLR type name is added as a
						// comment, because the TypeScript type does not show it.
						var commentSourceType = propType != typeof(Boolean) && propType != typeof(String) && !propType.IsEnum;
						ret.Add(gen.Property(prop, tsPrimitive, commentSourceType, isArray, "", comment));
					}
					else
					{
						var nameSpace = getNamespace(propType);
						ret.Add(gen.Property(prop, propType.Name, false, isArray, nameSpace, comment));
					}
				}
				return ret;
			}
			public List<SourceNode.Line> GenerateProperties(Type type, out List<Type> unreferenced, string nameSpace = "")
			{
				var ret = new List<SourceNode.Line>();
				unreferenced = new List<Type>();
				foreach (var prop in type.GetProperties(BindingFlagsSlim.Public))
				{
					var propType = prop.PropertyType;
					var isArray = IsArray(propType, out var arrayType);
					propType = isArray ? arrayType! : propType;
					propType = Nullable.GetUnderlyingType(propType) ?? propType;
					string comment = "";
					if (prop.TryGetAttribute(out CommentAttribute c))
						comment = c.Comment[0];
					if (IsPrimitive(propType, out var tsPrimitive))
					{
						var commentSourceType = propType != typeof(Boolean) && propType != typeof(String) && !propType.IsEnum;
						ret.Add(gen.Property(prop, tsPrimitive, commentSourceType, isArray, "", comment));
					}
					else
					{
						// The list can contain duplicates and enums. Duplicates are skipped later
						// through done, and enums are emitted with GenerateEnum.
						unreferenced.Add(propType);
						ret.Add(gen.Property(prop, propType.Name, false, isArray, nameSpace, comment));
					}
				}
				return ret;
			}
			/// <summary>
			/// Enums are rejected first so they go to the helper namespace. bool must be tested
			/// before the value-type check because it is a value type. A value type whose name
			/// starts with "date" or "time", such as DateTime or TimeSpan, maps to "string". Every
			/// other value type maps to "number".
			/// </summary>
			bool IsPrimitive(Type type, out string tsPrimitive)
			{
				tsPrimitive = "";
				if (type.IsEnum) return false;
				if (type == typeof(bool))
				{
					tsPrimitive = "boolean";
					return true;
				}
				if (type.IsValueType)
				{
					if (type.Name.StartsWith("date", StringComparison.OrdinalIgnoreCase) ||
						type.Name.StartsWith("time", StringComparison.OrdinalIgnoreCase))
					{
						tsPrimitive = "string";
						return true;
					}
					tsPrimitive = "number";
					return true;
				}
				if (type == typeof(string))
				{
					tsPrimitive = "string";
					return true;
				}
				return false;
			}

			bool IsArray(Type type, out Type? arrayType) => type.IsEnumerable(out arrayType);
		}


		/// <summary>
		/// Listed numeric types map to "number". DateTime, DateOnly and DateTime_NoUTC map to
		/// "Date" here, unlike IsPrimitive above. Array elements and list items are mapped as
		/// non-nullable before the outer nullability is applied. Anything else keeps its CLR name
		/// and is not marked primitive.
		/// </summary>
		public static typeMap MapType(Type type, bool nullable)
		{
			if (type == typeof(int) || type == typeof(uint) ||
				type == typeof(short) || type == typeof(ushort) ||
				type == typeof(long) || type == typeof(ulong) ||
				type == typeof(float) || type == typeof(double) ||
				type == typeof(decimal) || type == typeof(byte) ||
				type == typeof(sbyte))
				return _Primitive(type, "number", true)._Nullable(nullable);
			if (type == typeof(string))
				return _Primitive(type, "string")._Nullable(nullable);
			if (type == typeof(bool))
				return _Primitive(type, "boolean")._Nullable(nullable);
			if (type == typeof(DateTime) || type == typeof(DateOnly) || type == typeof(DateTime_NoUTC))
				return _Primitive(type, "Date")._Nullable(nullable);
			if (type.IsArray)
				return MapType(type.GetElementType(), false)._Array()._Nullable(nullable);
			if (type.IsGenericList(out Type? elementType))
				return MapType(elementType, false)._Array()._Nullable(nullable);
			return new typeMap { isNullable = nullable, innerType = type, typeScriptName = type.Name ?? "" };
		}
		public static typeMap MapType(PropertyInfo info)
		{
			var type = info.PropertyType;
			// IsNullable overwrites type with the underlying type. When that yields null, the
			// declared property type is used instead.
			var nullable = info.IsNullable(out type);
			return MapType(type ?? info.PropertyType, nullable);
		}
	}



}
