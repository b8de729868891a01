/*
 * Stores each module's settings as one entry in a single User Settings collection file. Entries
 * are keyed by the runtime type name of the caller's key object. GetModuleHandle returns a
 * StoreSettingsHandle for either an existing entry or a new one, and wires its SaveChanges to this
 * manager's Save.
 */
using NorleRo.Attributes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.FileIO
{
	class UserSettingsManager :
		CollectionManager<IStoreSettingsHandle, SerializableUserSettings>,
		IUserSettingsManager
	{
		private static string getKey( object Key )
			=> Key.GetType().Name;

		public IStoreSettingsHandle GetModuleHandle( object Key )
		{
            IStoreSettingsHandle item;

			if(FileExists(new DisplayableObject( getKey( Key )), out IFile file ))
			{
				item = GetContent( file ).FileContent;
			}

			#region NewKey
			else
			{
				DisplayableObject naming = new DisplayableObject( getKey( Key ) );
				file = CreateFile(naming);
				// A new key gets empty settings, which reach the collection file only when the
				// handle's SaveChanges runs.
				SerializableUserSettings oldSettings = new SerializableUserSettings( naming.Name );
				item = new StoreSettingsHandle( oldSettings );

            }
            #endregion

			(item as StoreSettingsHandle).SaveChanges = ()=> Save( file, item );

            return item;
        }

		protected override SerializableUserSettings ConvertContent( IDisplayable naming, IStoreSettingsHandle content )
		{
			// Only StoreSettingsHandle instances can be converted for saving; any other handle
			// type throws InvalidOperationException.
			if (content is StoreSettingsHandle handle)
				return handle.UserSettings;

			throw new InvalidOperationException( "Dunno" );
        }

        protected override IStoreSettingsHandle ConvertContent( SerializableUserSettings content )
			=> new StoreSettingsHandle( content );

        protected override SerilizableFileCollection<SerializableUserSettings> createFileContent()
			=> new UserSettingsContainer( myName );

		protected override SerializableDRANOVEXFile getSourceFile()
			=> FileStorageOld.GetFileOrCreateNew<UserSettingsContainer>( myName );

		IDisplayable myName = new Displayable( "User Settings" );
    }
}
