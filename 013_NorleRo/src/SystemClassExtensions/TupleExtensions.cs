namespace NorleRo.SystemClassExtensions;

public static class TupleExtensions
{
    /// <summary>
    /// Checks wether a value is in a tuple
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <param name="check"></param>
    /// <returns></returns>
    public static bool Contains<T>(this (T, T) self, T check) => self.Item1.Equals(check) || self.Item2.Equals(check);
    
    /// <summary>
    /// Checks wether a value is in a tuple
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <param name="check"></param>
    /// <returns></returns>
    public static bool Contains<T>(this (T, T, T) self, T check) => self.Item1.Equals(check) || self.Item2.Equals(check) || self.Item3.Equals(check);
}
