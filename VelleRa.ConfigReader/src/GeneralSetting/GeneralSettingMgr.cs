using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.GeneralSetting;

namespace VelleRa.ConfigReader.GeneralSetting
{
    /// <summary>
    /// Writes migrated values into the general settings file (genernalsetting.date) for
    /// Translate. Initialize must run first: it loads the file when there is one, so values the
    /// migration does not set are kept, and creates only the sections the migration writes. The
    /// client fills any other missing section with its own defaults when it next loads the file.
    /// </summary>
    public class GeneralSettingMgr
    {
        private Configuration _generalSetting;

        public AdslCollection AdslUserInfo
        {
            get { return _generalSetting.Adsls; }
            set
            {
                if (!ReferenceEquals(value, _generalSetting.Adsls))
                {
                    _generalSetting.Adsls.Clear();
                    _generalSetting.Adsls.AddRange(value);
                }
            }
        }

        public string LastAdslDialUser
        {
            get { return _generalSetting.General.LastDialAccount; }
            set { _generalSetting.General.LastDialAccount = value; }
        }

        public bool AlwaysCheckDefaultExplorer
        {
            get { return _generalSetting.General.CheckDefault; }
            set { _generalSetting.General.CheckDefault = value; }
        }

        public bool AutoDialUp
        {
            get { return _generalSetting.General.AutoDial; }
            set { _generalSetting.General.AutoDial = value; }
        }

        /// <summary>Kept in the registry, as the client keeps it, not in the file.</summary>
        public bool AutoStartUpClient
        {
            get { return WrappedRegistryOperaton.IsAutoStart(); }
            set
            {
                if (WrappedRegistryOperaton.IsAutoStart() != value)
                {
                    WrappedRegistryOperaton.SetAutoStart(value);
                }
            }
        }

        public bool IsOverTimeAlert
        {
            get { return _generalSetting.OverTimeAlert.IsAlert; }
            set { _generalSetting.OverTimeAlert.IsAlert = value; }
        }

        public string OverTimeAlertText
        {
            get { return _generalSetting.OverTimeAlert.PromptText; }
            set { _generalSetting.OverTimeAlert.PromptText = value; }
        }

        public TimeSpan OverTime
        {
            get { return _generalSetting.OverTimeAlert.OverTime; }
            set { _generalSetting.OverTimeAlert.OverTime = value; }
        }

        public bool ReplaceAlert
        {
            get { return _generalSetting.OverTimeAlert.ReplaceAlert; }
            set { _generalSetting.OverTimeAlert.ReplaceAlert = value; }
        }

        /// <summary>The main window's page list (the first last-pages element).</summary>
        public PageCollection LastPageList
        {
            get { return _generalSetting.LastPagess[0].Pages; }
            set
            {
                if (!ReferenceEquals(value, _generalSetting.LastPagess[0].Pages))
                {
                    _generalSetting.LastPagess[0].Pages.Clear();
                    _generalSetting.LastPagess[0].Pages.AddRange(value);
                }
            }
        }

        /// <summary>A StartupTabsTypes name, as the client stores it.</summary>
        public string StartUpPage
        {
            get { return _generalSetting.General.StartPage; }
            set { _generalSetting.General.StartPage = value; }
        }

        public Point WindowLocation
        {
            get { return new Point(_generalSetting.General.PointX, _generalSetting.General.PointY); }
            set
            {
                _generalSetting.General.PointX = value.X;
                _generalSetting.General.PointY = value.Y;
            }
        }

        public Size WindowSize
        {
            get { return new Size(_generalSetting.General.WindowSizeLength, _generalSetting.General.WindowSizeHigh); }
            set
            {
                _generalSetting.General.WindowSizeLength = value.Width;
                _generalSetting.General.WindowSizeHigh = value.Height;
            }
        }

        public FormWindowState WindowState
        {
            get
            {
                string state = _generalSetting.General.WindowStatus;
                return string.IsNullOrEmpty(state)
                    ? FormWindowState.Normal
                    : (FormWindowState)Enum.Parse(typeof(FormWindowState), state);
            }
            set { _generalSetting.General.WindowStatus = value.ToString(); }
        }

        public void Initialize()
        {
            _generalSetting = new Configuration();
            try
            {
                Stream stream = FileUtil.GetConfigFile("genernalsetting.date");
                if (stream != null)
                {
                    _generalSetting.Load(stream);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                // An unreadable file is replaced by what the migration writes.
                BrinovikTrace.Error(ex.ToString());
                _generalSetting = new Configuration();
            }
            CheckSetting();
        }

        public void Save()
        {
            Stream stream = FileUtil.SaveConfigFile("genernalsetting.date");
            if (stream == null)
            {
                return;
            }
            XmlWriter writer = XmlWriter.Create(stream);
            _generalSetting.WriteTo(writer, string.Empty);
            writer.Close();
            stream.Close();
        }

        private void CheckSetting()
        {
            if (_generalSetting.General == null)
            {
                _generalSetting.General = new Genernal();
            }
            if (_generalSetting.OverTimeAlert == null)
            {
                _generalSetting.OverTimeAlert = new OverTimeAlert();
            }
            // The client keeps two page lists: the main window's and the split screen's.
            while (_generalSetting.LastPagess.Count < 2)
            {
                _generalSetting.LastPagess.Add(new LastPages());
            }
        }
    }
}
