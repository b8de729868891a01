/*
 * Settings handle for one module, backed by a SerializableUserSettings object. Values are keyed by
 * the runtime type name of the key object. Writing to disk runs the SaveChanges callback that the
 * owner sets.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.FileIO
{
	class StoreSettingsHandle
		: IStoreSettingsHandle
	{
		public readonly SerializableUserSettings UserSettings;
		/// <summary>
		/// Two keys of the same type share one slot; for example, any two string keys both map to
		/// "String" and overwrite each other.
		/// </summary>
		private static string getKey( object Key )
			=> Key.GetType().Name;

		public string Name => UserSettings.Name;

		/// <summary>
		/// Empty by default, so WriteToDisk does nothing until a manager assigns a callback.
		/// </summary>
		public Action SaveChanges = ()=> {};

        public StoreSettingsHandle( SerializableUserSettings userSettings )
		{
			UserSettings = userSettings;
		}

		public void WriteToDisk()
		{

			SaveChanges();

        }

		public void Store<TSerializable>( object Key, TSerializable item ) where TSerializable : SerializableDisplayObject
			=> UserSettings.SerializedObjects.AddOrUpdate( getKey( Key ), item );

		public bool TryRetrieve(object Key,out string item)
			=> UserSettings.Strings.TryGetValue( getKey( Key ), out item );

		public void Store(object Key, string value) 
			=> UserSettings.Strings.AddOrUpdate( getKey( Key ), value );
			
		public bool TryRetrieve<TSerializable>( object Key, out TSerializable item ) where TSerializable : SerializableDisplayObject
		{
			item = default;

			if(UserSettings.SerializedObjects.TryGetValue(getKey( Key ), out SerializableDisplayObject displayObject))
			{
                if (displayObject is TSerializable typedItem)
                {
                    item = typedItem;
                    return true;
                }
			}


			return false;
        }



    }
}
