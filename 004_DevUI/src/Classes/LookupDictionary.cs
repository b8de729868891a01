/*
 * Delegate returning a dictionary keyed by int with values of the given type.
 */
using System.Collections.Generic;

namespace DevUI.Classes;

public delegate IDictionary<int, TValue> LookupDelegate<TValue>();
