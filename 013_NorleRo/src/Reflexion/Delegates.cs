/*
 * Accessor delegates for reading or writing a member on an untyped instance.
 */
namespace NorleRo.Reflexion;

public delegate object GetterDelegate(object instance);
public delegate void SetterDelegate(object instance, object value);
