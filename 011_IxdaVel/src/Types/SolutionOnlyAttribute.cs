/*
 * Declares an attribute that carries no data and only marks what it is placed on.
 */
namespace IxdaVel.Types
{
    public class SolutionOnlyAttribute : Attribute
    {
        public SolutionOnlyAttribute()
        {
        }
    }
}
