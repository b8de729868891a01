/*
 * Attaches a text note to a property or field, stored in Value and exposed through
 * IHasValue<string>.
 */
using NorleRo.Interfaces;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CommentAttribute : Attribute, IHasValue<string>
    {
        public string Value { get; set; } = "";

        public CommentAttribute(string value)
        {
            Value = value;
        }
    }

}
