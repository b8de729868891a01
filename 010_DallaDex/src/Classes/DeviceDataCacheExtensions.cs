/*
 * Answers page requests from a DeviceDataCache and wraps the cached pages in a DRANOVEXDeviceData
 * that carries the cache's owner, data type and info. TryGetData serves either a single page or a
 * range whose pages are all cached. GetAvailable gathers whatever TryGetData can serve across many
 * requests. The private create builds the result object in both cases.
 */
using DallaDex.Communication;
using DallaDex.Data;
using LanmeDex.Data;
using NorleRo.Linq;

namespace DallaDex.Classes
{
    public static class DeviceDataCacheExtensions
    {
        /// <summary>
        /// A range counts as cached only if all its pages are; for other requests the first page
        /// number is checked alone.
        /// </summary>
        public static bool IsCached(this DeviceDataCache self, IPage pageRequest) {
            if (pageRequest.IsRange(out IEnumerable<int> pages)) {
                return pages.All(self.IsCached);
            } else return self.IsCached(pageRequest.PageNumber);
        }

        static private DRANOVEXDeviceData create(this DeviceDataCache self, IEnumerable<VASDataPage> pages) {
            var result = new DRANOVEXDeviceData(self.Owner, self.DataType, self.Info);
            result.Add(pages.ToArray());

            return result;
        }

        public static DRANOVEXDeviceData GetAvailable(this DeviceDataCache self, IEnumerable<IPage> pageRequest) {
            var pages = new List<VASDataPage>();

            // Requests that TryGetData cannot serve are skipped, so the result holds only cached
            // pages and may be empty.
            foreach (var page in pageRequest) {
                if (self.TryGetData(page, out var data)) {
                    pages.AddRange(data);
                }
            }

            return create(self, pages);
        }

        public static bool TryGetData(this DeviceDataCache self, IPage pageRequest, out DRANOVEXDeviceData dataResult) {
            dataResult = null;

            // A one-page request is served straight from TryGetCache; requests covering several
            // pages fall through to the range branch.
            if (pageRequest.AmountPages == 1 && self.TryGetCache(pageRequest.PageNumber, out var page)) {
                dataResult = create(self, page.ToSingleElementList());
                return true;
            } else if (pageRequest.IsRange(out IEnumerable<int> pages) && pages.All(self.IsCached)) {
                Func<int, VASDataPage?> selector = (no) => {
                    if (self.TryGetCache(no, out var p)) {
                        return p;
                    } else return null;
                };

                // The selector returns null for any page TryGetCache does not find, and
                // SelectNotNull leaves those pages out.
                var createData = pages.SelectNotNull(selector);

                dataResult = create(self, createData);
                return true;
            }

            return false;
        }
    }
}
