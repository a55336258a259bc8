/*
 * Reads and writes UI and installation settings held in three SimpleXmlConfiguration layers. The
 * ZennomexMaxIM and FixedName sections are taken from system settings, else from defaults, else
 * created empty in user settings. The UISetting section always comes from user settings, and it is
 * the only one the setters write. Every getter catches all exceptions, logs them through
 * BrinovikTrace.Error and returns a fallback, so callers never see parse errors. Save persists
 * only the user configuration, and Refresh rebinds the manager to new configurations using the
 * same lookup order as the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using VelleRa.Base;

#pragma warning disable 1591

namespace	VelleRa.ConfigReader
{

	public class UISettingManager
	{
		#region Constants


		private	static readonly	string	SectionName	= "UISetting";
		private static readonly	string	SectionNameZennomexMaxIM	= "ZennomexMaxIM";
        private static readonly string SectionNameFixedName = "FixedName";
		
		/// <summary>
		/// These strings are the entry keys looked up in the sections, spelling included; changing
		/// one changes which stored entry is read or written.
		/// </summary>
		private	static readonly	string	EntryNameWindowLocation	= "WindowLocation";
		private	static readonly	string	EntryNameWindowSize	= "WindowSize";
		private	static readonly	string	EntryNameWindowState	= "WindowState";
		private	static readonly	string	EntryNameFontSize	= "FontSize";
		private	static readonly	string	EntryNameIsMenuVisable	= "IsMenuVisable";
		private	static readonly	string	EntryNameIsToolBarVisable	= "IsToolBarVisable";
		private	static readonly	string	EntryNameIsStatusBarVisable	= "IsStatusBarVisable";
		private	static readonly	string	EntryNamePopupErrorPagePath	= "PopupErrorPagePath";

		private	static readonly	string	EntryNameInstallPathRegKey	= "InstallPathRegKey";
		private	static readonly	string	EntryNameInstallPathRegValue	= "InstallPathRegValue";
		private	static readonly	string	EntryNamePortalUrl	= "PortalUrl";

		private	static readonly	string	EntryNameHelpFileName	= "HelpFileName";
		private	static readonly	string	EntryNameDefaultSideAD	= "DefaultSideAd";
		private	static readonly	string	EntryNameSendReport	= "SendReport";
		private	static readonly	string	EntryNameNetBusiness	= "NetBusiness";
		private	static readonly	string	EntryNameOnlineHelp	= "OnlineHelp";

		#endregion

		#region Members

		/// <summary>
		/// This is the only configuration that Save writes, and the only source of the UISetting
		/// section.
		/// </summary>
		private	SimpleXmlConfiguration _userSettings;

		private	SimpleXmlSection	_sectionZennomexMaxIM;
        private SimpleXmlSection _sectionFixedName;
		private	SimpleXmlSection	_section;

		#endregion

		#region Construction

		internal UISettingManager(SimpleXmlConfiguration defaultSettings
									, SimpleXmlConfiguration systemSettings
									, SimpleXmlConfiguration userSettings)
		{
			_userSettings	= userSettings;

			// Lookup order is system, then default; only if both lack the section is an empty one
			// added to user settings.
			_sectionZennomexMaxIM	= systemSettings[SectionNameZennomexMaxIM];
			if(_sectionZennomexMaxIM == null)
			{
				_sectionZennomexMaxIM = defaultSettings[SectionNameZennomexMaxIM];
			}
			if(_sectionZennomexMaxIM == null)
			{
				_sectionZennomexMaxIM = userSettings.AddSection(SectionNameZennomexMaxIM);
			}

            _sectionFixedName = systemSettings[SectionNameFixedName];
            if (_sectionFixedName == null)
            {
                _sectionFixedName = defaultSettings[SectionNameFixedName];
            }
            if (_sectionFixedName == null)
            {
                _sectionFixedName = userSettings.AddSection(SectionNameFixedName);
            }

			// Window and toolbar state come only from user settings, and the section is created if
			// missing so the setters always have a target.
			_section	= _userSettings[SectionName];
			if(_section == null)
			{
				_section	= _userSettings.AddSection(SectionName);
			}
		}

		#endregion

		#region Public Properties

		public	string	ZennomexMaxImPath
		{
			get
			{
				try
				{
					// Entries can repeat, so every InstallPathRegKey and InstallPathRegValue entry
					// is collected in section order, with names matched case-insensitively.
					List<string>	installPathRegKey	= new List<string>();
					List<string>	installPathRegValue	= new List<string>();
										
					foreach(SimpleXmlEntry entry in _sectionZennomexMaxIM.Entries)
					{
						if(entry.Name.Equals(EntryNameInstallPathRegKey, StringComparison.OrdinalIgnoreCase))
						{
							installPathRegKey.Add(entry.Value);
						}
						else if(entry.Name.Equals(EntryNameInstallPathRegValue, StringComparison.OrdinalIgnoreCase))
						{
							installPathRegValue.Add(entry.Value);
						}
					}

					string	zennomexImPathInfo	= null;
					foreach(string regKeyName in installPathRegKey)
					{
						if(null != zennomexImPathInfo && zennomexImPathInfo.EndsWith("exe", StringComparison.OrdinalIgnoreCase))
						{
							break;
						}

						foreach(string regValueName in installPathRegValue)
						{
							break;
						}
					}

					// A value ending in "exe" is returned as it is. Any other non-empty value is
					// treated as a directory, and a backslash plus
					// ZennomexClientSettingConfig.ZennomexImExeName is appended to it.
					if(false == string.IsNullOrEmpty(zennomexImPathInfo))
					{
						if(zennomexImPathInfo.EndsWith("exe", StringComparison.OrdinalIgnoreCase))
						{
							return	zennomexImPathInfo;
						}

						return	zennomexImPathInfo + @"\" + ZennomexClientSettingConfig.ZennomexImExeName;
					}

					// An empty string means no path was found; it is also the result when any step
					// throws.
					return	string.Empty;
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	string.Empty;
				}
			}
		}

		public	string	ZennomexMaxImUrl
		{
			get
			{
				try
				{
					// ZennomexClientSettingConfig.MaxImUrl is passed to the lookup along with the
					// key, and it is also the value returned if the lookup throws.
					return	_sectionZennomexMaxIM[EntryNamePortalUrl, ZennomexClientSettingConfig.MaxImUrl];
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	ZennomexClientSettingConfig.MaxImUrl;
				}
			}
		}

		public	Point	WindowLocation
		{
			get
			{
				try
				{
					// The value uses the "x,y" form written by the setter. For example, "120,-8"
					// has its comma at index 3, giving x = 120 and y = -8. Without a comma,
					// IndexOf returns -1 and Substring throws, and that or any other failure
					// yields Point.Empty.
					string	location	= _section[EntryNameWindowLocation];

					int	commaIndex	= location.IndexOf(",");
					int	x	= int.Parse(location.Substring(0, commaIndex));
					int	y	= int.Parse(location.Substring(commaIndex + 1));

					return	new Point(x, y);
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	Point.Empty;
				}
			}
			set
			{
				try
				{
					// Writes the same "x,y" form that the getter splits on the first comma.
					_section[EntryNameWindowLocation]	= string.Format("{0},{1}", value.X, value.Y);
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
				}
			}
		}

		public	Size	WindowSize
		{
			get
			{
				try
				{
					// Parsed like WindowLocation: "800,600" gives width 800 and height 600, and
					// any failure gives Size.Empty.
					string	size	= _section[EntryNameWindowSize];

					int	commaIndex	= size.IndexOf(",");
					int	width	= int.Parse(size.Substring(0, commaIndex));
					int	height	= int.Parse(size.Substring(commaIndex + 1));

					return	new Size(width, height);
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	Size.Empty;
				}
			}
			set
			{
				try
				{
					_section[EntryNameWindowSize]	= string.Format("{0},{1}", value.Width, value.Height);
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
				}
			}
		}

		public	FormWindowState	WindowState
		{
			get
			{
				try
				{
					// Compared case-insensitively with the names FormWindowState.ToString writes;
					// "Normal", any other text and any failure all give Normal.
					if(_section[EntryNameWindowState].Equals("Maximized", StringComparison.OrdinalIgnoreCase))
					{
						return	FormWindowState.Maximized;
					}
					else if(_section[EntryNameWindowState].Equals("Minimized", StringComparison.OrdinalIgnoreCase))
					{
						return	FormWindowState.Minimized;
					}
					else
					{
						return	FormWindowState.Normal;
					}
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	FormWindowState.Normal;
				}
			}
			set
			{
				try
				{
					_section[EntryNameWindowState]	= value.ToString();
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
				}
			}
		}

		public	FontSizeType	FontSize
		{
			get
			{
				try
				{
					// Enum.Parse here is case-sensitive and also accepts numeric strings. An
					// unknown name throws, and the getter then falls back to Normal.
					return	(FontSizeType)Enum.Parse(typeof(FontSizeType), _section[EntryNameFontSize]);
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	FontSizeType.Normal;
				}
			}
			set
			{
				try
				{
					_section[EntryNameFontSize]	= value.ToString();
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
				}
			}
		}

		public	string	PopupErrorPagePath
		{
			get
			{
				try
				{
					string	path	= _section[EntryNamePopupErrorPagePath];

					// A null or empty entry gives the relative name "ErrorPage.htm", which is also
					// the fallback on any exception.
					if(string.IsNullOrEmpty(path))
					{
						return	@"ErrorPage.htm";
					}
					else
					{
						return	path;
					}
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	@"ErrorPage.htm";
				}
			}
		}

		public	string	HelpFileName
		{
			get
			{
				try
				{
					// If the entry is null, the concatenation treats it as empty, so the result is
					// the exe directory with a trailing backslash. The empty string is returned
					// only when something throws.
					return	ZennomexClientSettingConfig.GetExeDirectory() + @"\" + _sectionFixedName[EntryNameHelpFileName];
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	"";
				}
			}
		}

		public	string	DefaultSideAd
		{
			get
			{
				try
				{
					// This and the three getters below return the raw FixedName entry, and they
					// return "" only when the lookup throws.
					return	_sectionFixedName[EntryNameDefaultSideAD];
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	"";
				}
			}
		}

		public	string	SendReport
		{
			get
			{
				try
				{
					return	_sectionFixedName[EntryNameSendReport];
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	"";
				}
			}
		}

		public	string	NetBusiness
		{
			get
			{
				try
				{
					return	_sectionFixedName[EntryNameNetBusiness];
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	"";
				}
			}
		}

		public	string	OnlineHelp
		{
			get
			{
				try
				{
					return	_sectionFixedName[EntryNameOnlineHelp];
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	"";
				}
			}
		}

		public	bool	IsMenuVisable
		{
			get
			{
				try
				{
					// A missing or empty entry means visible. Otherwise the trimmed text goes
					// through Convert.ToBoolean, which accepts "True" or "false" in any case; a
					// value like "1" throws and also yields true.
					if(_section[EntryNameIsMenuVisable] == null || _section[EntryNameIsMenuVisable] == string.Empty)
                        return	true;

					return	Convert.ToBoolean(_section[EntryNameIsMenuVisable].Trim());
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	true;
				}
			}
			set
			{
				try
				{
                    // bool.ToString writes "True" or "False", which the getter parses back.
                    _section[EntryNameIsMenuVisable] = value.ToString();
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
                    // Falls back to storing "True". An exception from this second write is not
                    // caught and reaches the caller.
                    _section[EntryNameIsMenuVisable] = true.ToString();
				}
			}
		}

		public	bool	IsToolBarVisable
		{
			get
			{
				try
				{
                    if (_section[EntryNameIsToolBarVisable] == null || _section[EntryNameIsToolBarVisable] == string.Empty)
                        return true;

					return	Convert.ToBoolean(_section[EntryNameIsToolBarVisable].Trim());
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	true;
				}
			}
			set
			{
				try
				{
                    _section[EntryNameIsToolBarVisable] = value.ToString();
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
                    _section[EntryNameIsToolBarVisable] = true.ToString();
				}
			}
		}

		public	bool	IsStatusBarVisable
		{
			get
			{
				try
				{
                    if (_section[EntryNameIsStatusBarVisable] == null || _section[EntryNameIsStatusBarVisable] == string.Empty)
                        return true;

					return	Convert.ToBoolean(_section[EntryNameIsStatusBarVisable].Trim());
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());

					return	true;
				}
			}
			set
			{
				try
				{
					_section[EntryNameIsStatusBarVisable]	= value.ToString();
				}
				catch(Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
                    _section[EntryNameIsStatusBarVisable] = true.ToString();
				}
			}
		}


		#endregion

		#region Public Functions

		/// <summary>
		/// Only user settings are written, so changes to sections taken from system or default
		/// settings are not persisted here.
		/// </summary>
		public	void	Save()
		{
			_userSettings.Save();
		}

		/// <summary>
		/// Repeats the constructor's binding and replaces all three section references. If a
		/// different user configuration is passed, values set before this call stay in the old one
		/// and are kept only if it was saved first.
		/// </summary>
		public void Refresh(SimpleXmlConfiguration defaultSettings
								, SimpleXmlConfiguration systemSettings
								, SimpleXmlConfiguration userSettings)
		{
			_userSettings	= userSettings;

			_sectionZennomexMaxIM	= systemSettings[SectionNameZennomexMaxIM];
			if(_sectionZennomexMaxIM == null)
			{
				_sectionZennomexMaxIM = defaultSettings[SectionNameZennomexMaxIM];
			}
			if(_sectionZennomexMaxIM == null)
			{
				_sectionZennomexMaxIM = userSettings.AddSection(SectionNameZennomexMaxIM);
			}

            _sectionFixedName = systemSettings[SectionNameFixedName];
            if (_sectionFixedName== null)
            {
                _sectionFixedName = defaultSettings[SectionNameFixedName];
            }
            if (_sectionFixedName == null)
            {
                _sectionFixedName = userSettings.AddSection(SectionNameFixedName);
            }

			_section	= _userSettings[SectionName];
			if(_section == null)
			{
				_section	= _userSettings.AddSection(SectionName);
			}
		}

		#endregion

	}
}
