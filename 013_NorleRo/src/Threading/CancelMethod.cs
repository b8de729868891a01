/*
 * Parameterless callback delegate for carrying out a cancel.
 */
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Reactive;
using NorleRo.Reactive.Future;

namespace NorleRo.Threading;
public delegate void CancelMethod();
