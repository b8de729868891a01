/*
 * Declares an empty base documentation attribute and a generic printer attribute derived from it.
 */
namespace NorleRo.MetaProgramming.Documentations;

public class DocumentationAttribute : Attribute { }
public class PrinterAttribute<TType> : DocumentationAttribute { }
