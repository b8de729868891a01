/*
 * Task-starting delegates: the parameterless form resolves to a Failable, and the generic form
 * binds an argument first and returns the parameterless one.
 */
using System.Threading.Tasks;
using NorleRo.Classes;

namespace NorleRo.Threading;

public delegate Task<Failable> RunTaskDelegate();
public delegate RunTaskDelegate RunTaskDelegate<TValue>(TValue argument);
