using System;

namespace VelleRa.Common
{
    /// <summary>
    /// What changed in the RSS subscriptions, as raised by the subscription manager (*Data and
    /// *Item names) and read by the views and roaming (the others); names of one change have one
    /// value.
    /// </summary>
    [Serializable]
    public enum RssDataChangeCmdType
    {
        /// <summary>The document was (re)loaded; Value is the document. Not uploaded by roaming.</summary>
        ReloadData = 0,
        LoadData = ReloadData,
        Reload = ReloadData,
        Load = ReloadData,

        /// <summary>Value is a whole new document.</summary>
        Import = 1,

        /// <summary>Feeds were discovered on a page; not uploaded by roaming.</summary>
        Discover = 2,

        /// <summary>Value is the list of imported items, OperItem the folder they went into (null: the top).</summary>
        ImportData = 3,
        Export = ImportData,

        /// <summary>Value is the new item, OperItem its folder (null: the top).</summary>
        AddItem = 4,
        AddSub = AddItem,

        /// <summary>OperItem is the edited item.</summary>
        EditItem = 5,
        Update = EditItem,

        /// <summary>OperItem is the removed item.</summary>
        DeleteItem = 6,
        Del = DeleteItem,

        /// <summary>OperItem is the moved item (null: nothing moved), Value its new folder (null: the top).</summary>
        MoveItem = 7,
        Move = MoveItem,
    }

    /// <summary>
    /// A change of the RSS subscriptions, carried by the RSS-data-changed event together with the
    /// whole document.
    /// </summary>
    [Serializable]
    public class RssDataChangePkg
    {
        private RssDataChangeCmdType _commandType;
        private RssItem _operItem;
        private object _value;
        private RssDocument _document;

        public RssDataChangeCmdType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public RssItem OperItem
        {
            get { return _operItem; }
            set { _operItem = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public RssDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }
    }
}
