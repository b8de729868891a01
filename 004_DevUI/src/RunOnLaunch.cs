/*
 * Run has an empty body, so calling it has no effect.
 */
namespace DevUI
{
    public static class RunOnLaunch
    {
        public static void Run()
        {       
        }
    }

}
