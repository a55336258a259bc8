/*
 * Reads the look of a download task list from a UiElement: two item background colour ids and five
 * image ids, each obtained by passing the matching attribute through StringTable.Translate. Values
 * are read once in the constructor, and the setters let code replace them afterwards.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    [Serializable]
    public class DownloadTaskListTheme : ThemeElement
    {
        /// <summary>
        /// Background colour id for an unselected item, from item-bg-color; ItemSelectedBgColor
        /// below comes from item-selected-bg-color.
        /// </summary>
        private ushort _itemBgColor;
        public ushort ItemBgColor
        {
            get { return _itemBgColor; }
            set { _itemBgColor = value; }
        }

        private ushort _itemSelectedBgColor;
        public ushort ItemSelectedBgColor
        {
            get { return _itemSelectedBgColor; }
            set { _itemSelectedBgColor = value; }
        }

        /// <summary>
        /// The five image ids map to pause-img, downloading-img, normal-img, complete-img and
        /// fail-img.
        /// </summary>
        private ushort _pauseImg;
        public ushort PauseImg
        {
            get { return _pauseImg; }
            set { _pauseImg = value; }
        }

        private ushort _downloadingImg;
        public ushort DownloadingImg
        {
            get { return _downloadingImg; }
            set { _downloadingImg = value; }
        }

        private ushort _normalImg;
        public ushort NormalImg
        {
            get { return _normalImg; }
            set { _normalImg = value; }
        }

        private ushort _completeImg;
        public ushort CompleteImg
        {
            get { return _completeImg; }
            set { _completeImg = value; }
        }

        private ushort _failImg;
        public ushort FailImg
        {
            get { return _failImg; }
            set { _failImg = value; }
        }

        public DownloadTaskListTheme(SolsaVio.Xml.UiElement e, StringTable st)
            : base(e, st)
        {
            // Colours and images go through the same Translate lookup, so both are stored as
            // ushort ids rather than Color or Image values.
            this._itemBgColor = st.Translate(e["item-bg-color"]);
            this._itemSelectedBgColor = st.Translate(e["item-selected-bg-color"]);

            this._pauseImg = st.Translate(e["pause-img"]);
            this._downloadingImg = st.Translate(e["downloading-img"]);
            this._normalImg = st.Translate(e["normal-img"]);
            this._completeImg = st.Translate(e["complete-img"]);
            this._failImg = st.Translate(e["fail-img"]);
        }
    }
}
