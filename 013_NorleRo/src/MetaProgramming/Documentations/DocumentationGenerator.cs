/*
 * Holds one static method, Hello, whose body performs no work.
 */
using System.Runtime.CompilerServices;

namespace NorleRo.MetaProgramming.Documentations
{
    public class DocumentationGenerator
    {
        public static void Hello()
        {




        }
    }
}
