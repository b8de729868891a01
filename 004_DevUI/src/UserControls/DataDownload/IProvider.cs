/*
 * Keyed contract: Update takes a key and a value, and Return takes a key and gives back a value.
 */
using System.Security.Policy;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.UserControls.DataDownload
{
    public interface IProvider<TKey, TValue>
    {
        void Update(TKey key, TValue value);
        TValue Return(TKey key);
    }
}
