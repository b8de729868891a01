/*
 * Holds a serializable copy of an exception's type name, message and stack trace. The implicit
 * conversion lets any Exception be used wherever an Error is expected.
 */
using System;

namespace DallaDex.FileIO
{
    public class SerializedClass
    {
        public class Error
        {
            public String? Type { get; set; }
            public String? Message { get; set; }
            public String? StackTrace { get; set; }


            public Error() { }
            public Error(String type, String mSG, String stackTrace)
            {
                this.Type = type;
                this.Message = mSG;
                this.StackTrace = stackTrace;
            }

            /// <summary>
            /// Only the short type name is kept, without its namespace, and inner exceptions are
            /// not carried over.
            /// </summary>
            public static implicit operator Error(Exception ex) => new Error(ex.GetType().Name, ex.Message, ex.StackTrace);
        }

    }
}
