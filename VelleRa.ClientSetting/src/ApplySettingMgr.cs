/*
 * Keeps one user's application settings in a Configuration that is read from and written to
 * "applysetting.date" through FileUtil. Its properties expose the mouse-move, shortcut-key,
 * browser-shortcut, search-history and browser-history sections as live views of that
 * Configuration. Initialize must run before any other member, because every member dereferences
 * the Configuration that LoadXml creates. After loading, CheckSetting creates any missing section
 * and fills some of them with defaults. Changes to shortcut keys and search history raise an
 * AppEvent through the PrimaryController on a new thread each time. Save writes the file and can
 * then upload it, while Reload and DownloadSetting replace the whole Configuration.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Xml;
using VelleRa.Common;
using VelleRa.Base;
using VelleRa.ApplySetting;
using VelleRa.ClientSetting;
// The client settings also have a Configuration; this manager's file is the apply settings one.
using Configuration = VelleRa.ApplySetting.Configuration;

namespace VelleRa
{
    /// <summary>
    /// ApplySettingMgr管理アプリの設定
    /// </summary>
    [Serializable]
    public class ApplySettingMgr : MarshalByRefObject
    {
        /// <summary>
        /// mouse move Usable
        /// </summary>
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

        /// <summary>
        /// mouse move Useable List
        /// </summary>
        public MouseMoveCollection MouseMoveUseableList
        {
            get
            {
                // Returns the stored collection itself, so changes to it are saved with the
                // settings without passing through a setter.
                return _applySetting.MouseMoveControl.MouseMoves;
            }
        }

        /// <summary>
        /// ShortCutKeyList
        /// </summary>
        public KeyCollection ShortCutKeyList
        {
            get
            {
                return _applySetting.ShortCutKey.Keys;
            }
            set
            {
                // Renumbers each key's Index to its list position before storing; a list of three
                // keys gets 0, 1 and 2. This changes the caller's own items.
                for (int i = 0; i < value.Count; i++)
                {
                    value[i].Index = i;
                }
                // The getter returns the stored collection, so a caller may assign it back
                // unchanged. Clearing it in that case would empty the source before AddRange, and
                // this check skips the copy.
                if (!ReferenceEquals(value, _applySetting.ShortCutKey.Keys))
                {
                    _applySetting.ShortCutKey.Keys.Clear();
                    _applySetting.ShortCutKey.Keys.AddRange(value);
                }
                // A new thread is started on every assignment, so the setter returns before the
                // shortcut-changed event is handled.
                Thread threadDealShortChanged = new Thread(ThreadProcShortCutKeyChanged);
                threadDealShortChanged.Start();
            }
        }

        /// <summary>
        /// BrowserShortCutKeyList
        /// </summary>
        public Dictionary<string, string> BrowserShortCutKeyList
        {
            get
            {
                // Builds a new dictionary on every read. Edits to that dictionary are stored only
                // when it is assigned back through the setter.
                return GetBrowserShortCutKey();
            }
            set
            {
                // Replaces all stored browser keys with the dictionary's entries, then raises the
                // same shortcut-changed event as ShortCutKeyList.
                SetBrowserShortCutKey(value);
                Thread threadDealShortChanged = new Thread(ThreadProcShortCutKeyChanged);
                threadDealShortChanged.Start();
            }
        }

        /// <summary>
        /// SearchHistroyList
        /// </summary>
        public SearchHistroyCollection SearchHistroyList
        {
            get
            {
                return _applySetting.SearchBar.SearchHistroys;
            }
        }
        
        /// <summary>
        /// SetMouseMove
        /// </summary>
        /// <param name="mouse"></param>
        /// <param name="useable"></param>
        /// <param name="function"></param>
        public void SetMouseMove(MouseMoveAct mouse, bool useable, MouseFunction function)
        {
            // Finds the entry by the enum's integer value. This works only while the list position
            // matches that value, as it does in the list SetMouseMoveDefault builds when the enum
            // values run 0, 1, 2 in declaration order.
            _applySetting.MouseMoveControl.MouseMoves[(int)mouse].Function = function.ToString();
            _applySetting.MouseMoveControl.MouseMoves[(int)mouse].Name = mouse.ToString();
            _applySetting.MouseMoveControl.MouseMoves[(int)mouse].Value = useable;            
        }

        /// <summary>
        /// BrowserHistroyList
        /// </summary>
        public BrowserHistroyCollection BrowserHistroyList
        {
            get
            {
                return _applySetting.AddressBar.BrowserHistroys;              
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize(string userName, PrimaryController ctrller)
        {
            _ctrller = ctrller;
            _currentUserName = userName;

            LoadXml();
            CheckSetting();
        }
        
        /// <summary>
        /// LoadDefault
        /// </summary>
        public void LoadDefault()
        {
           SetMouseMoveDefault();
           SetShortCutKeyDefault(); 
           SetBrowserShortCutKeyDefault();
        }

        /// <summary>
        /// SetAllUseStatus
        /// </summary>
        public void SetAllMouseMoveUseStatus(bool useable)
        {
            foreach (MouseMove mouseMove in _applySetting.MouseMoveControl.MouseMoves)
            {
                mouseMove.Value = useable;                
            }
        }

        /// <summary>
        /// AddBrowserHistroy
        /// </summary>
        public void AddBrowserHistroy(string url, string title)
        {
            // Matches URLs without regard to case. A match is moved to the front with the new
            // title, so the list never holds the same URL twice.
            for (int i = 0; i < BrowserHistroyList.Count; i++)
            {
                BrowserHistroy tempBrw = BrowserHistroyList[i];
                if (string.Compare(tempBrw.Url, url, true) == 0)
                {
                    tempBrw.Title = title;
                    BrowserHistroyList.RemoveAt(i);
                    BrowserHistroyList.Insert(0, tempBrw);
                    return;
                }
            }
           
            BrowserHistroy curBrw = new BrowserHistroy();
            curBrw.Title = title;
            curBrw.Url = url;

            // Keeps at most 50 entries. At 50, the last and oldest entry is dropped before the new
            // one goes in front. No event is raised and nothing is saved here.
            if(BrowserHistroyList.Count >= 50)
            {
                BrowserHistroyList.RemoveAt(BrowserHistroyList.Count - 1);
            }

            BrowserHistroyList.Insert(0, curBrw);
        }

        /// <summary>
        /// ClearBrowserHistroy
        /// </summary>
        public void ClearBrowserHistroy()
        {
            BrowserHistroyList.Clear();
        }

        /// <summary>
        /// ClearSearchHistroy
        /// </summary>
        public void ClearSearchHistroy()
        {
            SearchHistroyList.Clear();   
            // Clearing search history raises the search-history event on its own thread.
            Thread threadDealShortChanged = new Thread(ThreadProcSearchHistroyChanged);
            threadDealShortChanged.Start();
        }

        /// <summary>
        /// AddSearchHistroy
        /// </summary>
        public void AddSearchHistroy(string searchKey)
        {
            for(int i = 0; i < SearchHistroyList.Count; i ++)
            {
                SearchHistroy histroy = SearchHistroyList[i];
                // Matches search keys without regard to case. A repeat search moves the existing
                // entry to the front and returns early, so no event is raised for it.
                if(string.Compare(histroy.SearchKey, searchKey, true) == 0)
                {
                    SearchHistroyList.RemoveAt(i);
                    SearchHistroyList.Insert(0, histroy);
                    return;
                }
            }

            SearchHistroy curHistroy = new SearchHistroy();
            curHistroy.SearchKey = searchKey;

            // Keeps at most 20 searches by dropping the last entry before inserting at the front.
            if (SearchHistroyList.Count >= 20)
            {
                SearchHistroyList.RemoveAt(SearchHistroyList.Count - 1);
            }
            SearchHistroyList.Insert(0, curHistroy);
            Thread threadDealShortChanged = new Thread(ThreadProcSearchHistroyChanged);
            threadDealShortChanged.Start();
        }

        /// <summary>
        /// Save
        /// </summary>
        public void Save()
        {
            // The local file is written first, so an upload sends the current settings.
            WriteToFile();
            // Uploads only when a user name is set and both roaming flags on CustomSettingMgr are
            // true.
            if (!string.IsNullOrEmpty(_currentUserName) && ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam && ClientConfigrationMgr.Instance.CustomSettingMgr.IsUserSettingRoam)
            {
                ClientConfigrationMgr.Instance.UploadSetting();
            }
        }

        /// <summary>
        /// SaveWithoutUpdate
        /// </summary>
        public void SaveWithoutUpdate()
        {
            // Writes only the local file and never uploads.
            WriteToFile();
        }

        /// <summary>
        /// GetShortCutKeyDictionary
        /// </summary>
        public Dictionary<string, ShortCutKeyFunction> GetShortCutKeyDictionary()
        {
            Dictionary<string, ShortCutKeyFunction> dictShortCut = new Dictionary<string, ShortCutKeyFunction>();
            foreach (ApplySetting.Key keyTmp in _applySetting.ShortCutKey.Keys)
            {
                if (keyTmp != null)
                {
                    ShortCutKeyFunction functionEnum;
                    try
                    {
                        // Enum.Parse is case-sensitive here. A value that is not a
                        // ShortCutKeyFunction name throws ArgumentException, and that key is
                        // skipped without logging.
                        functionEnum = (ShortCutKeyFunction)(Enum.Parse(typeof(ShortCutKeyFunction), keyTmp.Value));

                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Info(ex.ToString());
                        continue;
                    }
                    // A later key with the same name overwrites an earlier one. For example, two
                    // "A" entries mapping to X and then Y leave "A" mapped to Y.
                    if (dictShortCut.ContainsKey(keyTmp.Name))
                    {
                        dictShortCut[keyTmp.Name] = functionEnum;
                    }
                    else
                    {
                        dictShortCut.Add(keyTmp.Name, functionEnum);
                    }
                }
            }
            return dictShortCut;
        }

        /// <summary>
        /// GetShortCutString
        /// </summary>
        public string GetShortCutKeyStringData(bool control, bool alt, bool shift, int keyValue)
        {
            // Produces "control+alt+shift+key", with each modifier as "0" or "1". For example,
            // control and shift with key value 65 give "1+0+1+65".
            string hasControlKey = "0";
            string hasAltKey = "0";
            string hasShiftKey = "0";
            string keyCodeString = "0";
            if (control)
            {
                hasControlKey = "1";
            }
            if (alt)
            {
                hasAltKey = "1";
            }
            if (shift)
            {
                hasShiftKey = "1";
            }

            // Key values 16, 17 and 18 are written as "0". Control only with 17 therefore gives
            // "1+0+0+0".
            if (keyValue != 17 && keyValue != 18 && keyValue != 16)
            {
                keyCodeString = keyValue.ToString();
            }
            return hasControlKey + "+" + hasAltKey + "+" + hasShiftKey + "+" + keyCodeString;
        }

        /// <summary>
        /// CheckShortCutKey
        /// </summary>
        public ClientShortCutKey CheckShortCutKey(string KeyData)
        {
            string[] str;
            try
            {
                // Parses the format GetShortCutKeyStringData builds, and any flag other than "0"
                // counts as set. A null string, fewer than four parts or a non-numeric fourth part
                // throws. That exception is logged and the method returns null.
                str = KeyData.Split(new char[] { '+' });
                ClientShortCutKey shortCutKey = new ClientShortCutKey();
                if (str[0].Equals("0"))
                {
                    shortCutKey.HasControlKey = false;
                }
                else
                {
                    shortCutKey.HasControlKey = true;
                }
                if (str[1].Equals("0"))
                {
                    shortCutKey.HasAltKey = false;
                }
                else
                {
                    shortCutKey.HasAltKey = true;
                }
                if (str[2].Equals("0"))
                {
                    shortCutKey.HasShiftKey = false;
                }
                else
                {
                    shortCutKey.HasShiftKey = true;
                }
                shortCutKey.KeyValue = int.Parse(str[3]);

                return shortCutKey;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return null; 
        }

        /// <summary>
        /// The order matters because the shortcut defaults go through the ShortCutKeyList setter.
        /// That setter starts threads that use _ctrller, so the controller must already be set, as
        /// Initialize does before calling this.
        /// </summary>
        private void CheckSetting()
        {
            if (_applySetting.AddressBar == null)
            {
                _applySetting.AddressBar = new AddressBar();
            }

            if(_applySetting.BrowserShortCutKey == null)
            {
                _applySetting.BrowserShortCutKey = new BrowserShortCutKey();
                SetBrowserShortCutKeyDefault();
            }

            if (_applySetting.MouseMoveControl == null)
            {
                _applySetting.MouseMoveControl = new MouseMoveControl();
                SetMouseMoveDefault();
            }

            if (_applySetting.SearchBar == null)
            {
                _applySetting.SearchBar = new SearchBar();
            }

            if (_applySetting.ShortCutKey == null)
            {
                _applySetting.ShortCutKey = new ShortCutKey();
                SetShortCutKeyDefault();
            }
        }

        /// <summary>
        /// LoadXmlFile
        /// </summary>
        /// <param name="xmlStream"></param>
        /// <param name="xmlString"></param>
        private void LoadXmlFile(Stream xmlStream, string xmlString)
        {
            // The lock serializes loads only. When both arguments are given, the stream is applied
            // first and then the string.
            lock (_loadXmlObj)
            {
                if (xmlStream != null)
                {
                    _applySetting.Load(xmlStream);
                }
                if (!string.IsNullOrEmpty(xmlString))
                {
                    _applySetting.LoadXml(xmlString);
                }
            }
        }


        /// <summary>
        /// GetBrowserShortCutKey
        /// </summary>
        private Dictionary<string, string> GetBrowserShortCutKey()
        {
            Dictionary<string, string> dictTemp = new Dictionary<string, string>();
            foreach (BrowserKey keyTmp in _applySetting.BrowserShortCutKey.BrowserKeys)
            {
                // Entries with an empty name or value are left out. Two entries with the same name
                // make Dictionary.Add throw.
                if(!string.IsNullOrEmpty(keyTmp.Name) && !string.IsNullOrEmpty(keyTmp.Value))
                {
                    dictTemp.Add(keyTmp.Name, keyTmp.Value);
                }
            }
            return dictTemp;
        }

        private void ThreadProcSearchHistroyChanged()
        {
            // Runs on a thread started by ClearSearchHistroy or AddSearchHistroy. It raises event
            // code 11u with empty arguments through the controller.
            AppEvent Event = new AppEvent(this, 11u, AppEventArgs.Empty);
            _ctrller.Raise(Event);
           
        }

        private void ThreadProcShortCutKeyChanged()
        {   
            // Runs on a thread started by the shortcut setters and raises event code 13u the same
            // way.
            AppEvent Event = new AppEvent(this, 13u, AppEventArgs.Empty);
            _ctrller.Raise(Event);
        }

        /// <summary>
        /// SetBrowserShortCutKey
        /// </summary>
        private void SetBrowserShortCutKey(Dictionary<string, string> dict)
        {
            // Builds the new keys first, so a null dictionary throws before the stored keys are
            // cleared.
            BrowserKeyCollection keys = new BrowserKeyCollection();
            foreach (KeyValuePair<string, string> kvp in dict)
            {
                BrowserKey key = new BrowserKey();
                key.Value = kvp.Value;
                key.Name = kvp.Key;
                keys.Add(key);
            }

            _applySetting.BrowserShortCutKey.BrowserKeys.Clear();
            _applySetting.BrowserShortCutKey.BrowserKeys.AddRange(keys);
        }

        /// <summary>
        /// SetMouseMoveDefault
        /// </summary>
        private void SetMouseMoveDefault()
        {
            // Replaces the whole MouseMoveControl. It then adds one entry per MouseMoveAct name,
            // each with Index equal to its position, an empty function and Value false.
            _applySetting.MouseMoveControl = new MouseMoveControl();
            string[] barName = Enum.GetNames(typeof(MouseMoveAct));
            for (int i = 0; i < Enum.GetValues(typeof(MouseMoveAct)).Length; i++)
            {
                MouseMove move = new MouseMove();
                move.Function = string.Empty;
                move.Index = i;
                move.Name = barName[i];
                move.Value = false;
                _applySetting.MouseMoveControl.MouseMoves.Add(move);
            }
        }

        private void SetShortCutKeyDefault()
        {
            // Both assignments go through the ShortCutKeyList setter. The first clears the stored
            // keys and the second stores the defaults, so two change events are raised.
            // ShortCutKey must already be non-null.
            ShortCutKeyList = new KeyCollection();
            KeyCollection tmpShortCutKeys = new KeyCollection();   

            DefaultShortKeyCollection defaultShortCut = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultShortCutKey;
            foreach (DefaultShortKey defaultKey in defaultShortCut)
            {
                ApplySetting.Key tempKey = new ApplySetting.Key();
                tempKey.Name = defaultKey.KeyName;
                tempKey.Value = defaultKey.KeyValue;
                tmpShortCutKeys.Add(tempKey);
            }

            ShortCutKeyList = tmpShortCutKeys;
        }

        private void SetBrowserShortCutKeyDefault()
        {
            // Assigns through the BrowserShortCutKeyList property, so resetting browser shortcuts
            // also raises the shortcut-changed event.
            BrowserShortCutKeyList = ClientConfigrationMgr.Instance.DefaultSetting.BrowserShortCutKeyList;
        }

        /// <summary>
        /// LoadXml
        /// </summary>
        private bool LoadXml()
        {
            try
            {
                // The Configuration is created before the file is opened. A missing file (null
                // stream) therefore leaves an empty Configuration that CheckSetting fills. The
                // result is true only when a file was read, and both callers ignore it.
                _applySetting = new Configuration();

                Stream stream = FileUtil.GetConfigFile("applysetting.date", _currentUserName);
                if (stream != null)
                {
                    LoadXmlFile(stream, null);
                    stream.Close();
                    return true;
                }                   
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// WriteToFile
        /// </summary>
        private void WriteToFile()
        {
            // A null stream from FileUtil makes the save a silent no-op.
            Stream stream = FileUtil.SaveConfigFile("applysetting.date", _currentUserName);
            if (stream == null)
            {
                return;
            }

            XmlWriter xmlWriter = XmlWriter.Create(stream);
            _applySetting.WriteTo(xmlWriter, string.Empty);
            xmlWriter.Close();
            stream.Close();
        }

        /// <summary>
        /// Reload
        /// </summary>
        /// <param name="userName"></param>
        internal void Reload(string userName)
        {
            // Keeps the controller given to Initialize, which CheckSetting's default setters need.
            _currentUserName = userName;

            LoadXml();
            CheckSetting();
        }

        /// <summary>
        /// GetSettingString
        /// </summary>
        /// <returns></returns>
        internal string GetSettingString()
        {
            return _applySetting.Document.ToString();
        }

        /// <summary>
        /// DownloadSetting
        /// </summary>
        /// <param name="document"></param>
        internal void DownloadSetting(string document)
        {
            // Unlike Reload, this does not run CheckSetting, so sections missing from the document
            // are not created or filled with defaults. A null or empty document leaves an empty
            // Configuration.
            _applySetting = new Configuration();
            LoadXmlFile(null, document);
        }

        #region 字段
        /// <summary>
        /// Replaced by LoadXml and DownloadSetting. Collections returned earlier by the list
        /// getters still belong to the previous object.
        /// </summary>
        private Configuration _applySetting;
        //lock对象
        private object _loadXmlObj = new object();
        //存储当前用户名
        private string _currentUserName;
        //控制器
        private PrimaryController _ctrller;
        #endregion
    }
}
