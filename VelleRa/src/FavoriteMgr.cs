/*
 * Owns the application's in-memory favorites document and serves the favorite commands sent
 * through the controller. Initialize must run first: it stores the controller, registers the
 * command and logon-event handlers, and loads the document. Each editing command changes the tree
 * and then calls OnFavDataChanged. That writes the whole document to disk and raises kFavChanged
 * with a package naming the kind of change, which FavoriteRoaming listens to. On a logon change
 * the document is reloaded for the new user and roaming is restarted.
 */
using System;
using System.Collections.Generic;

using VelleRa.Common;
using VelleRa.Base;
using VelleRa;

namespace VelleRa
{
	public class FavoriteMgr : ICommandHandler, IEventHandler
	{
        /// <summary>
        /// The current user's system Favorites folder, whose shortcuts seed a document that loads
        /// empty.
        /// </summary>
        private static readonly string _ieFavPath = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
		private PrimaryController _ctrller;
        private static object _synRoot = new object();
        private static FavoriteMgr _favoriteMgr = null;
        private string _userName = string.Empty;

		private FavDocument _favDoc;
		private FavoriteIOMgr _favIO;
        private FavoriteRoaming _favRoaming = null;

		/// <summary>
		/// Lazily created singleton. The second null check inside the lock keeps two threads that
		/// both saw null from creating two instances.
		/// </summary>
		public static FavoriteMgr Instance
		{
			get
			{
				if( null == _favoriteMgr)
				{
					lock(_synRoot)
					{
						if( null == _favoriteMgr)
						{
							_favoriteMgr = new FavoriteMgr();
						}
					}
				}
				return _favoriteMgr;
			}
		}

		/// <summary>
		/// Assigning a document replaces the tree, saves it at once and raises kFavChanged with
		/// type kFavorite. FavoriteRoaming assigns here after a download and does not upload
		/// changes of that type.
		/// </summary>
		internal FavDocument FavoriteData
		{
			get
			{
				return _favDoc;
			}
			set 
			{
                _favDoc = value;
                FavDataChangePkg dataPkg = new FavDataChangePkg();
                dataPkg.CommandType = FavDataChangeCmdType.kFavorite;
                dataPkg.Value = _favDoc;
                OnFavDataChanged(dataPkg);
            }
		}

		private void RegisterCmd()
		{
			// kFavGetData alone is registered through the synchronous registration below; all
			// other favorite commands use the asynchronous one.
			_ctrller.RegisterCmdAsyncHandler(
				new uint[]
				{
					AppCommandID.kFavorGetList,
					AppCommandID.kFavFileOpen,
					AppCommandID.kFavImport,
					AppCommandID.kFavExport,
					AppCommandID.kFavAdd,
					AppCommandID.kFavEdit,
					AppCommandID.kFavDelete,
				    AppCommandID.kFavMove,
				},
				this);

			// get the data directly
			_ctrller.RegisterCmdSyncHandler(
				new uint[]
				{
					AppCommandID.kFavGetData,
				},
				this);
		}

		private void RegisterEvent()
		{
			_ctrller.RegisterEventAsyncHandler(
				new uint[]
                {
                    AppEvents.kLogonUserChanged,
				}, this);
		}

        /// <summary>
        /// The whole document is saved before the event is raised, so the save is attempted before
        /// listeners hear of the change. The package travels under the "res" key.
        /// </summary>
        private void OnFavDataChanged(FavDataChangePkg dataPkg)
        {
            _favIO.SaveFavDocument(_favDoc);

            AppEventArgs eventArgs = new AppEventArgs();
            eventArgs.AddData("res", dataPkg);
            AppEvent evt = new AppEvent(this, AppEvents.kFavChanged, eventArgs);
            _ctrller.Raise(evt);
        }

        public void GetFavDataList(AppCommand appCmd)
        {
            appCmd.AddData("res", _favDoc);
        }

		private void GetFavData(AppCommand appCmd)
		{
			string key = (string)appCmd.Arguments.GetData("key");
			FavItem result = _favDoc.Find(key);
			appCmd.AddData("res", result);
		}

		/// <summary>
		/// Every file item whose URL matches ignoring case gets its visit count raised and its
		/// last-visit time set. These edits are not followed by OnFavDataChanged, so nothing is
		/// saved or announced here.
		/// </summary>
		private void OpenFavData(AppCommand appCmd)
		{
			string url = (string)appCmd.Arguments.GetData("url");
			foreach( FavItem item in _favDoc)
			{
				if( FavItemType.kFile == item.ItemType && item.Url.ToLower() == url.ToLower())
				{
					item.LastVisitedDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
					++item.VisitedTimes;
				}
			}
		}

		/// <summary>
		/// impType "0" imports a directory, and any other value imports a single .url file. The
		/// result goes to the root when destKey is absent or empty, otherwise under the item it
		/// names.
		/// </summary>
		private void FavImport(AppCommand appCmd)
		{
			string impType = (string)appCmd.Arguments.GetData("impType");
			string filePath = (string)appCmd.Arguments.GetData("filePath");
            string destKey  = string.Empty;

            if (appCmd.TestArgumentsData("destKey"))
            {
                destKey = (string)appCmd.Arguments.GetData("destKey");
            }

            FavDataChangePkg dataPkg = new FavDataChangePkg();
            dataPkg.CommandType = FavDataChangeCmdType.kFavImport;

            // With emptyFav "1" the tree is cleared first. destKey is reset because its target no
            // longer exists, so the import lands at the root.
            if (appCmd.TestArgumentsData("emptyFav") && "1" == (string)appCmd.Arguments.GetData("emptyFav"))
            {
                _favDoc.RemoveAll();
                destKey = string.Empty;
            }
            
            if( "0" == impType) //导入一个目录
            {                            
                // containSubFolder defaults to true when the argument is absent.
                bool containSubFolder = true;
                if (appCmd.TestArgumentsData("containSubFolder"))
                {
                    containSubFolder = (bool)appCmd.Arguments.GetData("containSubFolder");
                }

                FavDocument temp = FavoriteFormatter.ImportFavDocumentFromUrlFiles(filePath, containSubFolder);
                if (string.IsNullOrEmpty(destKey))
                {
                    // Moves the imported top-level items one at a time. The loop ends only because
                    // AppendChild takes each item out of temp's child list, so Count drops on each
                    // pass.
                    while (temp.ChildItems.Count > 0)
                    {
                        _favDoc.AppendChild(temp.ChildItems[0]);
                    }
                    dataPkg.Value = _favDoc;
                }
                else
                {
                    FavItem destItem = _favDoc.Find(destKey);

                    while (temp.ChildItems.Count > 0)
                    {
                        destItem.AppendChild(temp.ChildItems[0]);
                    }
                    dataPkg.Value = destItem; 
                }
            }
            else
            {
                FavItem temp = FavoriteFormatter.ImportFavItemtFromUrlFile(filePath);

                if (string.IsNullOrEmpty(destKey))
                {
                    _favDoc.AppendChild(temp);
                    dataPkg.Value = _favDoc;
                }
                else
                {
                    FavItem destItem = _favDoc.Find(destKey);
                    destItem.AppendChild(temp);
                    dataPkg.Value = destItem;
                }
            }

            OnFavDataChanged(dataPkg);
		}

		/// <summary>
		/// A failure adds an "error" entry with a null value, so a caller detects it by the key's
		/// presence.
		/// </summary>
		private void FavExport(AppCommand appCmd)
		{
            try
            {
                string srcKey = (string)appCmd.Arguments.GetData("srcKey");
                string destPath = (string)appCmd.Arguments.GetData("destPath");

                FavoriteFormatter.ExportFavDocumentToUrlFiles(_favDoc, srcKey, destPath);
            }
            catch (Exception excep)
            {
                appCmd.AddData("error", null);
                BrinovikTrace.Error(excep.ToString());
            }
		}

        private void AddFavData(AppCommand appCmd)
        {
            try
            {
                string key = (string)appCmd.Arguments.GetData("key");
                string favType = (string)appCmd.Arguments.GetData("favType");
                string name = (string)appCmd.Arguments.GetData("name");

                FavDataChangePkg dataPkg = new FavDataChangePkg();
                dataPkg.CommandType = FavDataChangeCmdType.kFavItemCreate;
                FavItem temp = null;

                // favType "0" creates a folder, and "1" creates a file with the given url. For any
                // other value temp stays null, the next line throws, and the catch only logs it,
                // so nothing is added or saved.
                switch (favType)
                {
                    case "0": temp = _favDoc.CreateFolderitem(name); break;
                    case "1":
                        {
                            temp = _favDoc.CreateFileItem(name);
                            temp.Url = (string)appCmd.Arguments.GetData("url");
                        }
                        break;
                }
                temp.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      
                if (string.IsNullOrEmpty(key))
                {
                    _favDoc.AppendChild(temp);
                }
                else
                {
                    FavItem item = _favDoc.Find(key);
                    item.AppendChild(temp);
                }

                dataPkg.Value = temp;
                OnFavDataChanged(dataPkg);
            }
            catch (Exception excep)
			{
				BrinovikTrace.Error( excep.ToString());
			}
		}

		/// <summary>
		/// The item is always renamed. Its URL is replaced only for file items given a url
		/// argument. It is re-parented only when destKey is present, with an empty destKey meaning
		/// the root.
		/// </summary>
		private void EditFavData(AppCommand appCmd)
		{
			string srcKey = (string)appCmd.Arguments.GetData("srcKey");
			string name = (string)appCmd.Arguments.GetData("name");

			FavItem srcItem = _favDoc.Find(srcKey);
			srcItem.Name = name;

			if( FavItemType.kFile == srcItem.ItemType && appCmd.TestArgumentsData("url"))
			{
				srcItem.Url = (string)appCmd.Arguments.GetData("url");
			}

            if (appCmd.TestArgumentsData("destKey"))
            {
                string destKey = (string)appCmd.Arguments.GetData("destKey");
                if (string.IsNullOrEmpty(destKey))
                {
                    _favDoc.AppendChild(srcItem);
                }
                else
                {
                    FavItem destItem = _favDoc.Find(destKey);
                    destItem.AppendChild(srcItem);
                }
            }

            FavDataChangePkg dataPkg = new FavDataChangePkg();
            dataPkg.CommandType = FavDataChangeCmdType.kFavItemChanged;
            dataPkg.Value = srcItem;
            OnFavDataChanged(dataPkg);
		}

		private void DeleteFavData(AppCommand appCmd)
		{
			string key = (string)appCmd.Arguments.GetData("key");
			FavItem item = _favDoc.Find(key);
            // The package carries the removed item itself.
            item.Remove();

            FavDataChangePkg dataPkg = new FavDataChangePkg();
            dataPkg.CommandType = FavDataChangeCmdType.kFavItemRemove;
            dataPkg.Value = item;
            OnFavDataChanged(dataPkg);
        }

        private void MoveFavData(AppCommand appCmd)
        {
            string srcKey = (string)appCmd.Arguments.GetData("srcKey");
            string destKey = (string)appCmd.Arguments.GetData("destKey");

            FavItem srcItem = _favDoc.Find(srcKey);
            // Detaches the item before appending it to its new parent, which is the root for an
            // empty destKey.
            srcItem.Remove();

            if (string.IsNullOrEmpty(destKey))
            {
                _favDoc.AppendChild(srcItem);
            }
            else
            {
                FavItem destItem = _favDoc.Find(destKey);
                destItem.AppendChild(srcItem);
            }

            FavDataChangePkg dataPkg = new FavDataChangePkg();
            dataPkg.CommandType = FavDataChangeCmdType.kFavItemMoved;
            dataPkg.Value = srcItem;
            OnFavDataChanged(dataPkg);
        }

        /// <summary>
        /// Asks the controller synchronously for the logon user and reads the name from the same
        /// command object. The document is reloaded only when that name differs from the stored
        /// one, and an empty load is replaced by an import of the system Favorites folder. Roaming
        /// is stopped on every logon event, even when the user is unchanged, and restarted for a
        /// non-empty user.
        /// </summary>
        private void LogonUserChanged()
        {
            AppCommand cmd = new AppCommand(this, AppCommandID.kGetLogonUser, AppCommandArgs.Empty);
            _ctrller.Send(cmd);
            string userName = (string)cmd.GetData("name");
            if (_userName != userName)
            {
                _userName = userName;
                _favIO = new FavoriteIOMgr(_userName);
                _favDoc = _favIO.LoadFavDocument();
                if (_favDoc.ChildItems.Count == 0)
                {
                    _favDoc = FavoriteFormatter.ImportFavDocumentFromUrlFiles(_ieFavPath);
                }
                FavDataChangePkg dataPkg = new FavDataChangePkg();
                dataPkg.CommandType = FavDataChangeCmdType.kFavorite;
                dataPkg.Value = _favDoc;
                OnFavDataChanged(dataPkg);
            }

            if (_favRoaming != null)
            {
                _favRoaming.Stop();
            }

            if( !string.IsNullOrEmpty( _userName)) // if user login, the start the fav roaming operation after user login.
            {
                _favRoaming = new FavoriteRoaming(_ctrller, _userName);
                _favRoaming.Start();
            }
        }

		#region ICommandHandler 成员

		/// <summary>
		/// _userName is still empty here, so the common favorites file is loaded; the per-user file
		/// comes later through LogonUserChanged. Unlike the logon path, seeding from the system
		/// Favorites folder here is neither saved nor announced.
		/// </summary>
		public void Initialize(PrimaryController Controller)
		{
			_ctrller = Controller;

			RegisterCmd();
			RegisterEvent();

			_favIO  = new FavoriteIOMgr( _userName);
			_favDoc = _favIO.LoadFavDocument();

            if( _favDoc.ChildItems.Count == 0)
            {
                _favDoc = FavoriteFormatter.ImportFavDocumentFromUrlFiles(_ieFavPath);
            }
		}

		/// <summary>
		/// Dispatches by command ID. Unlisted IDs fall through and the command is still completed.
		/// If a handler throws, the error is logged and Complete is not reached.
		/// </summary>
		public void Excute(AppCommand appCmd)
		{
			try
			{
				switch( appCmd.CommandID)
				{
					case AppCommandID.kFavorGetList: GetFavDataList( appCmd); break;
					case AppCommandID.kFavGetData: GetFavData( appCmd); break;
					case AppCommandID.kFavFileOpen: OpenFavData( appCmd); break;
					case AppCommandID.kFavImport: FavImport( appCmd); break;
					case AppCommandID.kFavExport: FavExport( appCmd); break;
					case AppCommandID.kFavAdd: AddFavData( appCmd); break;
					case AppCommandID.kFavEdit: EditFavData( appCmd); break;
					case AppCommandID.kFavDelete: DeleteFavData( appCmd); break;
					case AppCommandID.kFavMove: MoveFavData( appCmd); break;
				}
				appCmd.Complete();
			}
			catch( Exception excep)
			{
				BrinovikTrace.Error( excep.ToString());
			}
		}

		#endregion

        #region IEventHandler 成员

        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case AppEvents.kLogonUserChanged:
                    {
                        LogonUserChanged();
                    }
                    break;
            }
        }

        #endregion
    }
}
