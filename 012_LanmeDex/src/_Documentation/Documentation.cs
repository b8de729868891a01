/*
 * Documentation helpers. DocObject items carry a reference and a description, and a table item
 * adds a Table. Documentation.hello gathers the assembly's namespaces and ByteField-derived types
 * and creates a ByteFieldPrinter.
 */
using System.Reflection;
using LanmeDex.Types.Attributes;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reflexion;
using NorleRo.StringFormating;

namespace LanmeDex._Documentation;

public class DocObject
{
    public class Item : Named
    {
        public string Ref = "";
        public string Description = "";
    }

    public class TableItem : Item
    {
        public Table Table;
    }
}

public static class Documentation
{
    public static void hello()
    {
        var ns = Assembly.GetExecutingAssembly().DefinedTypes.Select(t => t.Namespace).Distinct();
        var rawTypes = Assembly.GetExecutingAssembly().DefinedTypes.Where(t => t.Is<ByteField>());
        ByteFieldPrinter printer = new ByteFieldPrinter();
    }
}
