/*
 * Holds one user's browser history, search history and mouse-move switch in a Configuration
 * object, loads it from that user's settings file, and writes it back on Save. Initialize must run
 * first. It sets the user name the file is chosen by, loads or creates the Configuration, and
 * makes sure the address and search bars exist. The history methods then use those bars without
 * null checks. Both history lists keep at most 20 entries by dropping the oldest, and an entry
 * already listed is not added again.
 */
using VelleRa.ApplySetting;
using VelleRa.ConfigReader.CustomSetting;

namespace VelleRa.ConfigReader.ApplySetting
{
    public class ApplySettingMgr
    {

        #region Private helper members

        /// <summary>
        /// Null until Initialize runs, so most members here need Initialize called first.
        /// </summary>
        private Configuration _applySetting;

        /// <summary>
        /// Passed to the file helper to pick which user's settings file is read and written.
        /// </summary>
        private string _currentUserName;

        #endregion

        #region Properties

        public bool UseMouseMove
        {
            get
            {
                return _applySetting.MouseMoveControl.InUse;
            }
            set
            {
                _applySetting.MouseMoveControl.InUse = value;
            }
        }

        public SearchHistroyCollection SearchHistroyList
        {
            get
            {
                return this._applySetting.SearchBar.SearchHistroys;
            }
        }

        public BrowserHistroyCollection BrowserHistroyList
        {
            get
            {
                return this._applySetting.AddressBar.BrowserHistroys;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates a missing AddressBar or SearchBar so the history methods can reach their lists.
        /// </summary>
        private void CheckSetting()
        {
            if (_applySetting.AddressBar == null)
            {
                _applySetting.AddressBar = new AddressBar();
            }
            if (_applySetting.SearchBar == null)
            {
                _applySetting.SearchBar = new SearchBar();
            }
        }

        private void WriteToFile()
        {
            // A null stream means no file was opened; the save is then skipped with no error.
            System.IO.Stream tFile = VelleRa.Common.FileUtil.SaveConfigFile("applysetting.date", this._currentUserName);
            if (tFile == null)
            {
                return;
            }
            System.Xml.XmlWriter tWriter = System.Xml.XmlWriter.Create(tFile);
            this._applySetting.WriteTo(tWriter, string.Empty);
            // The writer is closed before the stream so its buffered output reaches the file
            // first.
            tWriter.Close();
            tFile.Close();
        }

        #endregion

        #region Public methods

        public void Initialize(string currentUserName)
        {
            _currentUserName = currentUserName;
            // Reads the user's saved file when there is one, so the next Save keeps what it holds.
            this._applySetting = new Configuration();
            try
            {
                System.IO.Stream tFile = VelleRa.Common.FileUtil.GetConfigFile("applysetting.date", this._currentUserName);
                if (tFile != null)
                {
                    this._applySetting.Load(tFile);
                    tFile.Close();
                }
            }
            catch (System.Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
                // A failed load leaves a new, empty Configuration instead of a partly read one.
                this._applySetting = new Configuration();
            }

            CheckSetting();
        }

        public void AddBrowserHistroy(string url, string title)
        {
            // URLs compare ignoring case, so an address already listed in any casing is not added
            // again and keeps its place.
            foreach (BrowserHistroy h in _applySetting.AddressBar.BrowserHistroys)
            {
                if (string.Compare(h.Url, url, true) == 0)
                {
                    return;
                }
            }
            BrowserHistroy tHistroy = new BrowserHistroy();
            tHistroy.Title = title;
            tHistroy.Url = url;
            // At 20 entries the oldest, at index 0, is removed first: a full list drops to 19,
            // then the add brings it back to 20.
            if (this._applySetting.AddressBar.BrowserHistroys.Count >= 20)
            {
                this._applySetting.AddressBar.BrowserHistroys.RemoveAt(0);
            }
            this._applySetting.AddressBar.BrowserHistroys.Add(tHistroy);
        }

        public void ClearBrowserHistroy()
        {
            _applySetting.AddressBar.BrowserHistroys.Clear();
        }

        public void ClearSearchHistroy()
        {
            _applySetting.SearchBar.SearchHistroys.Clear();
        }

        public void AddSearchHistroy(string searchKey)
        {
            // Search keys compare with case, unlike URLs, so "Foo" and "foo" are kept as two
            // entries.
            foreach (SearchHistroy h in _applySetting.SearchBar.SearchHistroys)
            {
                if (string.Compare(h.SearchKey, searchKey, false) == 0)
                {
                    return;
                }
            }
            SearchHistroy tHistroy = new SearchHistroy();
            tHistroy.SearchKey = searchKey;
            if (this._applySetting.SearchBar.SearchHistroys.Count >= 20)
            {
                this._applySetting.SearchBar.SearchHistroys.RemoveAt(0);
            }
            this._applySetting.SearchBar.SearchHistroys.Add(tHistroy);
        }

        public void Save()
        {
            WriteToFile();
        }

        internal void Reload(string currentUser)
        {
            // Only switches the user and checks the bars again; the settings already in memory are
            // kept and no file is read.
            this._currentUserName = currentUser;
            this.CheckSetting();
        }

        #endregion
    }
}
