using System;
using System.IO;
using System.Xml;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.CustomSetting;

namespace VelleRa.ConfigReader.CustomSetting
{
    /// <summary>
    /// Writes migrated values into a user's custom settings file (customsetting.date) for
    /// Translate. Initialize loads that user's file when there is one, so values the migration
    /// does not set are kept; a section the migration writes is created when missing, and the
    /// client fills every other missing section with its own defaults when it next loads the
    /// file.
    /// </summary>
    public class CustomSettingMgr
    {
        private Configuration _customSetting;
        private string _currentUserName;

        public bool ActivationNew
        {
            get { return _customSetting.Tab.ActivationNew; }
            set { _customSetting.Tab.ActivationNew = value; }
        }

        public bool OpenInputAtNew
        {
            get { return _customSetting.Tab.OpenInputAtNew; }
            set { _customSetting.Tab.OpenInputAtNew = value; }
        }

        public int MaxPageCount
        {
            get { return _customSetting.Tab.Maxpagecount; }
            set { _customSetting.Tab.Maxpagecount = value; }
        }

        /// <summary>The search-engines section is created only when an engine is set, so the
        /// client's default engine applies otherwise.</summary>
        public string CurrentSearchEngine
        {
            get { return _customSetting.SearchEngines == null ? null : _customSetting.SearchEngines.CurrentSearchengine; }
            set
            {
                if (_customSetting.SearchEngines == null)
                {
                    _customSetting.SearchEngines = new SearchEngines();
                }
                _customSetting.SearchEngines.CurrentSearchengine = value;
            }
        }

        public bool PromptWhenCloseAllTabs
        {
            get { return _customSetting.Promit.PromptWhenCloseAllTabs; }
            set { _customSetting.Promit.PromptWhenCloseAllTabs = value; }
        }

        public bool PromptWhenDisConnected
        {
            get { return _customSetting.Promit.PromptWhenDisconnect; }
            set { _customSetting.Promit.PromptWhenDisconnect = value; }
        }

        public bool PromptWhenExit
        {
            get { return _customSetting.Promit.PromptWhenExit; }
            set { _customSetting.Promit.PromptWhenExit = value; }
        }

        /// <summary>Loads the file of the given user; an empty name is the default user.</summary>
        public void Initialize(string currentUserName)
        {
            _currentUserName = currentUserName;
            _customSetting = new Configuration();
            try
            {
                Stream stream = FileUtil.GetConfigFile("customsetting.date", _currentUserName);
                if (stream != null)
                {
                    _customSetting.Load(stream);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                // An unreadable file is replaced by what the migration writes.
                BrinovikTrace.Error(ex.ToString());
                _customSetting = new Configuration();
            }
            if (_customSetting.Tab == null)
            {
                _customSetting.Tab = new Tab();
            }
            if (_customSetting.Promit == null)
            {
                _customSetting.Promit = new Promit();
            }
        }

        public void Save()
        {
            Stream stream = FileUtil.SaveConfigFile("customsetting.date", _currentUserName);
            if (stream == null)
            {
                return;
            }
            XmlWriter writer = XmlWriter.Create(stream);
            _customSetting.WriteTo(writer, string.Empty);
            writer.Close();
            stream.Close();
        }
    }
}
