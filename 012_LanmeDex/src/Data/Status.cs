/*
 * Pairs an integer value with a display name. A (value, name) tuple converts implicitly, and
 * ToString returns only the name.
 */
using NorleRo.Interfaces;

namespace LanmeDex.Data
{
    public record Status(int Value, string Name) : IHasName, IHasValue<int>
    {
        public static implicit operator Status((int Value, string Name) values) => new (values.Value, values.Name);

        public override string ToString()
        {
            return Name;
        }
    }
}
