using System;

namespace NorleRo.CleanUp;
/// <summary>
/// class with cleanup
/// </summary>
public interface IScope : ICleanUp { }

/// <summary>
/// ICleanUp adds nothing to IDisposable and IScope adds nothing to ICleanUp, so cleanup always goes
/// through Dispose.
/// </summary>
public interface ICleanUp : IDisposable { }
