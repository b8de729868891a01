/*
 * Keyed value store: Return hands out the value for a key, passing the stored constructor for keys
 * it lacks, and Update replaces it; the extension reads, transforms and writes back one value.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.Extensions;

namespace DevUI.UserControls.DataDownload
{
    public class ObjectProvider<TKey, TValue> : IProvider<TKey, TValue>
    {
        private readonly Func<TKey, TValue> valueConstructor;

        private Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();

        public ObjectProvider(Func<TKey, TValue> valueConstructor)
        {
            this.valueConstructor = valueConstructor;
        }
        public TValue Return(TKey key) => dict.Return(key, valueConstructor);
        /// <summary>
        /// DisallowNull only guides nullable analysis; a null value is not rejected at run time.
        /// </summary>
        public void Update(TKey key, [DisallowNull] TValue value) => dict.AddOrUpdate(key,value);
    }
    public static class ProviderExtensions
    {
        public static void Update<TKey, TValue>(this IProvider<TKey, TValue> self, TKey key,
            Func<TValue,TValue> transformFunc)
        {
            var value = self.Return(key);
            self.Update(key,transformFunc(value));
        }
    }
}
