using System;
using System.Linq;


namespace LanmeDex.Types.Attributes
{
    /// <summary>
    /// Used to specify in which batch the given feature shall be read from the device
    /// More batches would rise the queue between the model (onloadcoroutine) and the device
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class BatchSizeAttribute : Attribute
    {
        protected Int32 BatchSize;
        public BatchSizeAttribute(Int32 batchSize) { this.BatchSize = batchSize; }

        /// <summary>
        /// Attributes with the same batch size compare equal. GetHashCode is not overridden, so
        /// hashed collections may not group them together.
        /// </summary>
        public override bool Equals(object? obj)
        {
            BatchSizeAttribute? other = obj as BatchSizeAttribute;
            if (other == null)
            {
                return false;
            }
            else
            {
                return this.BatchSize == other.BatchSize;
            }
        }
    }
}
