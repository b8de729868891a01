/*
 * Fills an object from an XML file by reflection. Parse first validates the type with objectRules,
 * then loads the document and hands the root to setObject. setObject locates an element for each
 * member with Find or FindMany and fills it by member type: int, string or bool, NodeContainer,
 * IXMLConstructor, List<T> or a nested object. Element names default to the member name with a
 * lowercased first letter, and Path and Where attributes replace that route or add a constraint.
 */
using System.Reflection;
using System.Xml.Linq;
using Serilog;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace NorleRo.Parsers
{
	public class XMLObjectParser
	{
		enum allowedPrimitive
		{
			INT, STRING, BOOL
		}

		const bool MatchExactPath = false;

		private static Failable objectRules(Type tobject)
		{
			return objectRules(tobject, new HashSet<Type>());
		}

		/// <summary>
		/// The visiting set stops recursion on types already seen, so self- or mutually referencing
		/// types pass once entered. Each type must be creatable without arguments. Every public
		/// member must then be int, string, bool, NodeContainer, an IXMLConstructor, a
		/// List&lt;T&gt; of an allowed item, or a type that passes the same rules. Other primitives
		/// and arrays fail with a message naming the member.
		/// </summary>
		private static Failable objectRules(Type tobject, HashSet<Type> visiting)
		{
			if (!visiting.Add(tobject))
				return true;

			try
			{
				Activator.CreateInstance(tobject);
			}
			catch
			{
				return new Exception($"Object {tobject.Name} has no parameterless constructor ");
			}

			if (tobject.Implements<XMLObject.IXMLConstructor>()) return true;

			var fields = tobject.GetFieldProps(BindingFlagsSlim.Public);
			foreach (var field in fields)
			{
				if (IsAllowedPrimitive(field.Type, out var _) || field.Type == typeof(XMLObject.NodeContainer))
					continue;

				if (field.Type.IsPrimitive)
					return new Exception($"{field.Name} : only [{string.Join(", ", Enums.GetNames(typeof(allowedPrimitive)))}] value types are allowed");
				if (field.Type.IsArray)
					return new Exception($"{field.Name} : only List<T> as an allowed container");

				if (field.Type.Implements<XMLObject.IXMLConstructor>())
					continue;

				if (field.Type.IsGenericList(out var subtype))
				{
					// A list of the enclosing type itself is accepted without recursing.
					if (subtype == tobject || IsAllowedPrimitive(subtype, out _))
						continue;
					if (objectRules(subtype, visiting).Failed(out var issue))
						return issue;

					continue;
				}

				if (objectRules(field.Type, visiting).Failed(out var issue1))
					return issue1;
			}

			return true;
		}

		/// <summary>
		/// Rule failures come back prefixed "Invalid object:". Load and conversion exceptions, such
		/// as a non-numeric int value, are caught and returned as the failure instead of a partial
		/// instance.
		/// </summary>
		public Failable<TObject> Parse<TObject>(FilePath path)
		{
			if (objectRules(typeof(TObject)).Failed(out var rulesException))
				return new Exception("Invalid object: " + rulesException.Message);

			try
			{
				XDocument DefinitionXML = XDocument.Load(path);
				var instance = Activator.CreateInstance<TObject>();
				setObject(instance, DefinitionXML.Root);

				return instance;
			}
			catch (Exception e)
			{
				return e;
			}
		}

		/// <summary>
		/// For example, 'Name' becomes 'name'.
		/// </summary>
		private string fieldNaming(string fieldName)
		{
			var firstLetter = char.ToLower(fieldName[0]);
			return firstLetter + fieldName.Substring(1);
		}

		private static bool IsAllowedPrimitive(Type t, out allowedPrimitive type)
		{
			type = allowedPrimitive.INT;
			if (t == typeof(string)) type = allowedPrimitive.STRING;
			else if (t == typeof(int)) type = allowedPrimitive.INT;
			else if (t == typeof(bool)) type = allowedPrimitive.BOOL;
			else return false;

			return true;
		}

		/// <summary>
		/// Bool is read as an integer: '1' or '5' give true, '0' or '-2' give false, and text such
		/// as 'true' makes int.Parse throw.
		/// </summary>
		private static object convertPrimitive(allowedPrimitive primitive, string value)
		{
			switch (primitive)
			{
				case allowedPrimitive.INT: return int.Parse(value);
				case allowedPrimitive.BOOL: return int.Parse(value) > 0;
				case allowedPrimitive.STRING: return value;
				default: return null;
			}
		}

		private void setObject(object instance, XElement localRoot)
		{
			var props = instance.GetType().GetFieldProps(BindingFlagsSlim.Instance);
			foreach (var field in props)
			{
				var routeAttrib = field.TryGetAttribute<XMLObject.Path>(out var pathAttrib);
				var whereAttrib = field.TryGetAttribute<XMLObject.Where>(out var contAttrib);
				string[] route = new string[] { fieldNaming(field.Name) };
				string[] constraints = [];

				if (routeAttrib) route = pathAttrib.Route;
				if (whereAttrib) constraints = contAttrib.Route;

				// Primitives are set only when the element exists and has no child elements;
				// otherwise the member keeps its current value.
				if (IsAllowedPrimitive(field.Type, out var prim))
				{
					var use = Find(localRoot, route, constraints);
					if (use != null && use.HasElements == false)
						field.SetValue(instance, convertPrimitive(prim, use.Value));
				}
				else if (field.Type == typeof(XMLObject.NodeContainer))
				{
					var use = Find(localRoot, route, constraints);
					if (use != null)
					{
						XMLObject.NodeContainer container = new XMLObject.NodeContainer();
						field.SetValue(instance, container);
						// Only childless children are stored, keyed by their local name; deeper
						// structure is ignored.
						foreach (var unknownConstraint in use.Elements())
						{
							if (unknownConstraint.HasElements == false)
								container.AddOrUpdate(unknownConstraint.Name.LocalName, unknownConstraint.Value);
						}
					}
				}
				else if (field.Type.Implements<XMLObject.IXMLConstructor>())
				{
					var use = Find(localRoot, route, constraints);
					if (use != null)
					{
						var value = Activator.CreateInstance(field.Type);
						field.SetValue(instance, value);
						if (value is XMLObject.IXMLConstructor constructor)
							constructor.Init(use);
					}
				}
				else if (field.Type.IsGenericList(out var listTypeArg))
				{
					// The list is always replaced by a new instance, empty when nothing matches.
					// Items come from FindMany on the route alone, so Where constraints do not
					// filter list items.
					var listInstance = Activator.CreateInstance(field.Type);

					Func<object?, object?> addInstance = (object? obj) => field.Type.GetMethod("Add")?.Invoke(listInstance, [obj]);
					if (IsAllowedPrimitive(listTypeArg, out var primType))
					{
						foreach (var use in FindMany(localRoot, route))
						{
							if (use.HasElements == false)
								addInstance.Invoke(convertPrimitive(primType, use.Value));
						}
					}
					else
					{
						foreach (var use in FindMany(localRoot, route))
						{
							var itemInstance = Activator.CreateInstance(listTypeArg);
							setObject(itemInstance, use);
							addInstance.Invoke(itemInstance);
						}
					}

					field.SetValue(instance, listInstance);
				}
				else
				{
					// Nested objects are always created and assigned, even when the element is
					// missing; they are filled only when Find locates it.
					var value = Activator.CreateInstance(field.Type);
					field.SetValue(instance, value);
					var use = Find(localRoot, route, constraints);
					if (use != null)
						setObject(value, use);
				}
			}
		}

		/// <summary>
		/// Pop removes the current name from the path. Matching children are followed with the
		/// remaining names. When no direct child matches, every child is searched with the full
		/// path, so matches can lie at any depth. For example, ['item'] from a root holding
		/// &lt;wrap&gt;&lt;item/&gt;&lt;item/&gt;&lt;/wrap&gt; skips wrap and yields both items.
		/// Once some direct child matches, deeper levels are not searched.
		/// </summary>
		private IEnumerable<XElement> FindMany(XElement start, string[] path)
		{
			var searchPath = path.ToList();
			bool isReturn = path.Length == 1;
			var cPath = searchPath.Pop();

			if (start.Elements(cPath).ToArray().Length > 0)
			{
				foreach (var _start in start.Elements(cPath))
				{
					if (isReturn)
					{
						yield return _start;
						continue;
					}

					foreach (var proc in FindMany(_start, searchPath.ToArray()))
						yield return proc;
				}
			}
			else
			{
				foreach (var _start in start.Elements())
				{
					foreach (var proc in FindMany(_start, path))
						yield return proc;
				}
			}
		}
		/// <summary>
		/// Without constraints, the path is followed strictly through direct children, taking the
		/// first match at each step. With constraints, FindMany's matches are tried in order and
		/// the first one under which the constraint route exists is returned.
		/// </summary>
		private XElement? Find(XElement start, string[] path, string[]? constraints = null)
		{
			var searched = start;

			if (constraints != null && constraints.Length > 0)
			{
				foreach (var target in FindMany(start, path))
				{
					if (Find(target, constraints) != null)
						return target;
				}
				return null;
			}


			foreach (var _path in path)
			{
				searched = Find(searched, _path);

				if (searched == null)
					return null;
			}


			return searched;
		}
		private XElement? Find(XElement root, string key)
		{
			return root.Elements(key).FirstOrDefault();
		}
	}

}
