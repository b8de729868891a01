/*
 * Delegate shapes for pushing a value, validating an argument into a Validation, and starting
 * asynchronous work that yields a Failable.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace NorleRo.Classes;

public delegate void Setter<TValue>(TValue value);

public delegate Validation Validator<TArg>(TArg validate);

public delegate Validation<TResult> Validator<TArg, TResult>(TArg validate);

public delegate Task<Failable> Workload();
public delegate Task<Failable<TValue>> Workload<TValue>();
