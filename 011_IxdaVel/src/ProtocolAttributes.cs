/*
 * Links enum members to request descriptions through custom attributes and finds them by
 * reflection. AttributeGetter scans the public members of an enum type for attributes of type
 * TAttr. It returns the name of the first member whose attribute equals the requested one, and it
 * can also turn a member name back into its value. The attribute classes override Equals to
 * compare their stored fields, which lets that lookup match by value rather than by reference.
 */
using System.Reflection;
using IxdaVel.Types;

namespace IxdaVel
{
    public class AttributeGetter<TAttr, TEnum>
        where TAttr : System.Attribute
        where TEnum : System.Enum
    {
        public string getName(TAttr requestedAttribute)
        {
            foreach (var member in typeof(TEnum).GetMembers())
            {
                foreach (var attribute in member.GetCustomAttributes(typeof(TAttr)))
                {
                    // Matching depends on the overridden Equals. Only members that carry TAttr are
                    // inspected by the inner loop.
                    if (attribute.Equals(requestedAttribute)) return member.Name;
                }
            }
            return "";
        }
        public TEnum getValue(string memberName)
        {
            foreach (TEnum value in System.Enum.GetValues(typeof(TEnum)))
            {
                if (value.ToString() == memberName) return value;
            }
            // An unknown name yields default(TEnum), the zero value.
            return default(TEnum);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public class RequestAttribute : System.Attribute
    {
        protected SelreTra.Protocol.Types.RequestType request;
        public RequestAttribute(SelreTra.Protocol.Types.RequestType type)
        {
            request = type;
        }
        /// <summary>
        /// Two request attributes are equal when their request types match.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (!(obj is RequestAttribute sra))
            {
                return false;
            }
            else
                return (request == sra.request);
        }


    }


    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public class ScheduleRequestAttribute : RequestAttribute
    {
        VASScheduleType datatype;
        AccessLevel accessLevel;
        public ScheduleRequestAttribute(VASScheduleType type, AccessLevel level) : base(SelreTra.Protocol.Types.RequestType.Schedule)
        {
            accessLevel = level;
            datatype = type;
        }
        /// <summary>
        /// Requires the access level, the schedule type and the base request type all to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (!(obj is ScheduleRequestAttribute sra))
            {
                return false;
            }
            else
                return (accessLevel == sra.accessLevel && datatype == sra.datatype && base.Equals(sra));
        }

    }
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public class DataRequestAttribute : RequestAttribute
    {
        VASDataType dataType;

        public DataRequestAttribute(VASDataType type) : base(SelreTra.Protocol.Types.RequestType.Data)
        {
            dataType = type;
        }

        /// <summary>
        /// Requires both the data type and the base request type to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (!(obj is DataRequestAttribute sra))
            {
                return false;
            }
            else
                return (dataType == sra.dataType && base.Equals(sra));
        }
    }
}
