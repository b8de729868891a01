/*
 * Plain field-only data shapes for subsystems, device classes and types, parameters and parameter
 * categories, with no behaviour of their own. Parameters point to their subsystem through
 * subsystemId, which PriroroParameter.CreateCategoryTree matches against SubsystemDto.id, and
 * their subcategory and order fields decide where they land in the resulting tree.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace LanmeDex.Models.PriroroModels;

public partial class PriroroDtos
{
    /// <summary>
    /// The string id is the key other records refer to. The int identifier is cast to byte when
    /// parameter addresses are built, so only its low eight bits survive: for example, 300 becomes
    /// 44.
    /// </summary>
    public class BaseDto
    {
        public string id;
        public string name;
        public int identifier;
    }

    
    
    public class DeviceClassDto : BaseDto
    {
        
    }


    public class DeviceTypeDto : BaseDto
    {
        public string deviceClassWithOwnIdPool;
        public string deviceClassId;
        public string customerName;
        public string comType;
        public activityChannel activityChannelOrientations;
        public string[] articleNumbers;

        /// <summary>
        /// Starts as an empty array rather than null, so a type that never assigns it can still be
        /// enumerated.
        /// </summary>
        public AvailableParamters[] availableParameters = System.Array.Empty<AvailableParamters>();

        public class AvailableParamters
        {
            /// <summary>
            /// Unlike the three fields below, which start as empty strings, this one has no
            /// initializer and starts as null.
            /// </summary>
            public string parsedDefaultValue;
            public string parameterId = "";
            public string parsedMax = "";
            public string parsedMin = "";
        }

        public class activityChannel
        {
            public string x;
            public string y;
            public string z;
        }
    }

    public class SubsystemDto : BaseDto
    {
        public string[] parameterIds = System.Array.Empty<string>();
    }


    public class ParameterDto : BaseDto
    {
        public int length;
        public double? factor;
        public double? offset;
        public string unit;
        public bool write;
        public string parameterType;
        public string description;
        public string value;


        public string subsystemId;
        public string visibility;
        public string categoryId;
        /// <summary>
        /// Null places the parameter directly under its subsystem's group. Parameters sharing a
        /// non-null value are gathered into one group named after it and sorted by
        /// orderInSubcategory.
        /// </summary>
        public string subcategory;
        public int orderInSubcategory;
        public bool isAvailableAsUserParameter;
        public Dictionary<string, string> enumCoding;
        public Dictionary<string, object> validValueRange;
    }

    public class ParameterCategoryDto
    {
        public string id;
        public string name;
        public int order;
        public string[] subcategories = System.Array.Empty<string>();
    }
    
    public enum ParameterValueType
    {
    #region Values

        FLOAT,
        SIGNED_INT,
        UNSIGNED_INT,
        STRING,
        PHONE,
        DAYTIME,
        DATE_TIME_AND_UNSIGNED_INT,
        DATE_TIME,
        DATE_AND_VERSION_1_1_1,
        DATE,
        TIME_ZONE,
        TIME_SPAN,
        TIME,
        VERSION_2_2,
        VERSION_2_1_1,
        VERSION_1_1_1_1,
        VHF_PATTERN,
        MESSAGE_MODE,
        LIST_UNSIGNED_INT_4,
        LIST_UNSIGNED_INT_2,
        LIST_DATE_TIME_AND_HEX_8,
        IP_ADDRESS,
        HEX_DOT,
        GLOBALSTAR_ESN,
        FLAGS,
        ENUMERATION,
        CALIBRATION_MATRIX,
        CALIBRATION_BIAS,
        BAND_FLAGS

    #endregion
    }
}
