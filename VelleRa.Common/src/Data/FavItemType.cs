using System;

namespace VelleRa.Common
{
    /// <summary>
    /// Kind of a favorites item. The parts name the two kinds differently; names of one kind
    /// have one value: a folder (Folder, kFolder, SubDir) or a bookmark (Url, Website, kFile,
    /// Item, Document, Data).
    /// </summary>
    [Serializable]
    public enum FavItemType
    {
        Folder = 0,
        kFolder = Folder,
        SubDir = Folder,

        Url = 1,
        Website = Url,
        kFile = Url,
        Item = Url,
        Document = Url,
        Data = Url,
    }

    /// <summary>
    /// What changed in the favorites, as raised by the favorites manager (k* names) and read by
    /// the views (the others); names of one change have one value.
    /// </summary>
    [Serializable]
    public enum FavDataChangeCmdType
    {
        /// <summary>The whole document was replaced; views reload it.</summary>
        kFavorite = 0,
        DataInit = kFavorite,

        /// <summary>Items were imported into Value (the document or a folder).</summary>
        kFavImport = 1,
        EditFavItem = kFavImport,

        /// <summary>Value is a new item.</summary>
        kFavItemCreate = 2,
        Insert = kFavItemCreate,

        /// <summary>Value is an item whose name, address or folder changed.</summary>
        kFavItemChanged = 3,
        Update = kFavItemChanged,

        /// <summary>Value is an item taken out of the document.</summary>
        kFavItemRemove = 4,
        Delete = kFavItemRemove,

        /// <summary>Value is an item moved to another folder.</summary>
        kFavItemMoved = 5,
        Move = kFavItemMoved,
    }

    /// <summary>
    /// A change of the favorites, carried by the favorites-changed event.
    /// </summary>
    [Serializable]
    public class FavDataChangePkg
    {
        private FavDataChangeCmdType _commandType;
        private object _value;

        public FavDataChangeCmdType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        /// <summary>
        /// The FavDocument or FavItem the change is about.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
