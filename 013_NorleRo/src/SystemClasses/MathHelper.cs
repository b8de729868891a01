namespace NorleRo.SystemClasses;

public static class MathHelper
{
    /// <summary>
    /// A total of 0 returns 0 so the division cannot hit zero. The result is truncated toward zero.
    /// </summary>
    public static int Percent(int part, int total) => total == 0 ? 0 : (int)(part / (decimal)total * 100);
}
