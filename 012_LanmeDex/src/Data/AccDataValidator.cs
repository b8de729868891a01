using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace LanmeDex.Data
{
    /// <summary>
    /// Defines the <see cref="AccDataValidator" />
    /// </summary>
    public sealed class AccDataValidator
    {
        /// <summary>
        /// Defines the invalidDate
        /// </summary>
        private static Predicate<DateTime> invalidDate = (date) => (date < Date.Millenium || date > DateTime.Now);

        /// <summary>
        /// Defines the invalidTemp
        /// </summary>
        private static Predicate<byte> invalidTemp = (temp => (sbyte)temp < -70 || (sbyte)temp > 70);

        /// <summary>
        /// Defines the pageCtor
        /// </summary>
        private ByteFieldCtor pageCtor = (ByteFieldCtor)ByteField.CreateConstructor<AccPageData>();

        /// <summary>
        /// The Validate
        /// </summary>
        /// <param name="PageData">The PageData<see cref="AccPageData"/></param>
        /// <returns>The <see cref="IValidation"/></returns>
        public Validation Validate(AccPageData PageData)
        {
            // Returns the first failure found; the date is checked before the temperature.
            try
            {
                // A time before Millenium or after the local now is rejected, so a collar clock
                // ahead of this machine fails.
                if (invalidDate(Date.FromSeconds(PageData.time)))
                    return "Invalid Date";

                // The byte is read as signed; for example 0xBA is -70 and passes, while 0xB9 is
                // -71 and fails.
                if (invalidTemp(PageData.temperature))
                    return "Invalid Temperature";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return true;
        }

        /// <summary>
        /// The Validate
        /// </summary>
        /// <param name="rawData">The rawData<see cref="ByteArray"/></param>
        /// <returns>The <see cref="IValidation"/></returns>
        public Validation Validate(ByteArray rawData)
        {
            var hasPages = false;
            // The first invalid page stops the check; pages after it are not looked at.
            foreach (var page in pageCtor.Batch<AccPageData>(rawData))
            {
                hasPages = true;
                if (Validate(page).Failed(out var error))
                    return error;
            }

            // Empty input, or input too short for one page, fails.
            return hasPages ? true : "There are no valid page present";
        }
    }
}
