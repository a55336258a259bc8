/*
 * Keeps two sets of login records in XML configuration objects and exposes them to the rest of the
 * client. One set covers authentication users: their sections sit in the unified-auth
 * configuration, and the nickname, sync and care-topic data sits in the user configuration. The
 * other set covers dial-up accounts, which sit only in the user configuration. The constructor or
 * Refresh binds the section fields, and every later read or update goes through them or rescans
 * the section lists. Writes change the in-memory configuration only until Save persists both files
 * and raises AccountChanged. The only exceptions are AddLoginUser and SetTabDefaultOption, which
 * save a file themselves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelleRa.Base;
using VelleRa.Common;

using System.Security.Cryptography;
using System.IO;


namespace VelleRa.ConfigReader
{
	/// <summary>
	/// Holds no locks, so callers must not share one instance across threads while one of them is
	/// writing. Every lookup walks the section lists linearly, and for each name it uses the first
	/// matching section.
	/// </summary>
	public class AccountManager

	{
		//User配置文件中的section的名称
		static readonly string SectionNameAccountSetting = "AccountSetting";
		//user配置文件中的相关Entry名称
		static readonly string EntryNameAccount = "Account";
		static readonly string EntryNamePassword = "Password";
		static readonly string EntryNameAccessType = "AccessType";
		static readonly string EntryNameAutoSave = "AutoSave";

		//unifiedauth文件中的section的名称
		static readonly string SectionNameAuthAccountSetting = "AuthAccountSetting";
		//unifiedauth文件中的相关Entry的名称
		static readonly string EntryNameAuthUserName = "AuthUserName";
		static readonly string EntryNameAuthPassword = "AuthPassword";
		static readonly string EntryNameAuthNickName = "AuthNickName";
		static readonly string EntryNameAuthAutoSave = "AuthAutoSave";
		static readonly string EntryNameAuthAutoLogin = "AuthAutoLogin";
		static readonly string EntryNameCareTopic = "CareTopic";

		static readonly string EntryNameSync = "Sync";
		static readonly string EntryNameSyncTime = "SyncTime";
		//关注话题
		static readonly string ItemNameNews = "News";
		static readonly string ItemNameLife = "Life";
		static readonly string ItemNameFinance = "Finance";
		static readonly string ItemNameHouseHold = "Household";
		static readonly string ItemNameScienceTechnology = "ScienceTechnology";
		static readonly string ItemNameMusic = "Music";
		static readonly string ItemNameSport = "Sport";
		static readonly string ItemNameMovie = "Movie";
		static readonly string ItemNameHealth = "Health";


		/// <summary>
		/// DefaultLogin, LastLogin and FirstLogin live only in the unified-auth configuration, and
		/// each is expected to appear once. They are bound in the constructor and in Refresh.
		/// </summary>
		static readonly string SectionNameDefaultLogin = "DefaultLogin";
		static readonly string EntryNameShowDefaultDialogNextTime = "ShowDefaultDialogNextTime";
		static readonly string EntryNameLoginMode = "LoginMode";
		static readonly string SectionNameLastLogin = "LastLogin";
		static readonly string EntryNameLastLoginUserName = "LastLoginUserName";

		static readonly string SectionNameFirstLogin = "FirstLogin";
		static readonly string EntryNameFirstLogin = "IsFirstLogin";


	
		//用于保存user配置文件的AccountSetting这个section的数据
		SimpleXmlConfiguration _userSettings = null;
		//用于保存unifiedauth文件的数据
		SimpleXmlConfiguration _unifiedAuthSettings = null;

		/// <summary>
		/// Refers to the first AccountSetting section of the user configuration, found or created
		/// at bind time. Only SetTabDefaultOption uses it. The dial-up members rescan every
		/// AccountSetting section instead.
		/// </summary>
		SimpleXmlSection _section = null;
		/// <summary>
		/// The current authentication section. Binding points it at the first AuthAccountSetting
		/// section. SetCurrentSection, GetDefaultUser and AddLoginUser later repoint it.
		/// </summary>
		SimpleXmlSection _sectionAuth = null;
		/// <summary>
		/// The single AuthAccountSetting section in the user configuration. Every LoginUserInfor
		/// built by this class takes its nickname, sync settings and care topics from here,
		/// whichever unified-auth section supplied the rest.
		/// </summary>
		SimpleXmlSection _sectionAuthInUser = null;
		SimpleXmlSection _sectionDefaultLogin = null;
		SimpleXmlSection _sectionLastLogin = null;
		SimpleXmlSection _sectionFirstLogin = null;

		/// <summary>
		/// Set only by SetCurrentSection. AuthAutoSave, AuthAutoLogin, Sync and SyncTime look the
		/// user up by this name, so while it is still empty they return their false or 0 fallbacks.
		/// </summary>
		string _userName = "";

		/// <summary>
		/// Plain storage behind CurrentAdslAccount. It is never read from or written to either
		/// configuration.
		/// </summary>
		string _currentAdslAccount = string.Empty;
		DialConnectionState _dialConnectionState;

		/// <summary>
		/// Reused by the AdslUserInfo getter, which clears and refills it on every read. Callers
		/// therefore get the same list instance back each time.
		/// </summary>
		List<AdslUserType> _adslUserInfo = new List<AdslUserType>();


		/// <summary>
		/// Gets or creates each needed section, so the section fields are never null after
		/// construction. For example, a fresh unified-auth configuration ends up with empty
		/// AuthAccountSetting, DefaultLogin and LastLogin sections, plus a FirstLogin section.
		/// </summary>
		internal AccountManager(SimpleXmlConfiguration userSettings, SimpleXmlConfiguration unifiedAuthSettings)
		{
			_userSettings = userSettings;
			_section = _userSettings[SectionNameAccountSetting];
			if (_section == null)
			{
				_section = _userSettings.AddSection(SectionNameAccountSetting);
			}


			_sectionAuthInUser = _userSettings[SectionNameAuthAccountSetting];
			if (_sectionAuthInUser == null)
			{ _sectionAuthInUser = _userSettings.AddSection(SectionNameAuthAccountSetting); }



			_unifiedAuthSettings = unifiedAuthSettings;
			_sectionAuth = _unifiedAuthSettings[SectionNameAuthAccountSetting];
			if (_sectionAuth == null)
			{
				_sectionAuth = _unifiedAuthSettings.AddSection(SectionNameAuthAccountSetting);
			}

			_sectionDefaultLogin = _unifiedAuthSettings[SectionNameDefaultLogin];
			if (_sectionDefaultLogin == null)
			{
				_sectionDefaultLogin = _unifiedAuthSettings.AddSection(SectionNameDefaultLogin);
			}

			_sectionLastLogin = _unifiedAuthSettings[SectionNameLastLogin];
			if (_sectionLastLogin == null)
			{
				_sectionLastLogin = _unifiedAuthSettings.AddSection(SectionNameLastLogin);
			}

			_sectionFirstLogin = _unifiedAuthSettings[SectionNameFirstLogin];
			if (_sectionFirstLogin == null)
			{
				_sectionFirstLogin = _unifiedAuthSettings.AddSection(SectionNameFirstLogin);
				// A newly created FirstLogin section is seeded with True, so IsFirstLogin reports
				// true until something sets it to false.
				_sectionFirstLogin.AddEntry(EntryNameFirstLogin, "True");
			}

		}

		/// <summary>
		/// Rebinds to replacement configuration objects with the same get-or-create steps as the
		/// constructor. Any previous SetCurrentSection choice is lost, because _sectionAuth goes
		/// back to the first AuthAccountSetting section. _userName is left as it was.
		/// </summary>
		public void Refresh(SimpleXmlConfiguration userSettings, SimpleXmlConfiguration unifiedAuthSettings)
		{
			_userSettings = userSettings;
			_section = _userSettings[SectionNameAccountSetting];
			if (_section == null)
			{
				_section = _userSettings.AddSection(SectionNameAccountSetting);
			}


			_sectionAuthInUser = _userSettings[SectionNameAuthAccountSetting];
			if (_sectionAuthInUser == null)
			{ _sectionAuthInUser = _userSettings.AddSection(SectionNameAuthAccountSetting); }



			_unifiedAuthSettings = unifiedAuthSettings;
			_sectionAuth = _unifiedAuthSettings[SectionNameAuthAccountSetting];
			if (_sectionAuth == null)
			{
				_sectionAuth = _unifiedAuthSettings.AddSection(SectionNameAuthAccountSetting);
			}

			_sectionDefaultLogin = _unifiedAuthSettings[SectionNameDefaultLogin];
			if (_sectionDefaultLogin == null)
			{
				_sectionDefaultLogin = _unifiedAuthSettings.AddSection(SectionNameDefaultLogin);
			}

			_sectionLastLogin = _unifiedAuthSettings[SectionNameLastLogin];
			if (_sectionLastLogin == null)
			{
				_sectionLastLogin = _unifiedAuthSettings.AddSection(SectionNameLastLogin);
			}

			// No seed entry is added here. IsFirstLogin still reads true for a missing entry,
			// because its getter defaults to TrueString.
			_sectionFirstLogin = _unifiedAuthSettings[SectionNameFirstLogin];
			if (_sectionFirstLogin == null)
			{
				_sectionFirstLogin = _unifiedAuthSettings.AddSection(SectionNameFirstLogin);
			}
		}

		/// <summary>
		/// Writes the user configuration first and the unified-auth configuration second. Only
		/// after both does it notify listeners. If either Save throws, AccountChanged is not
		/// raised.
		/// </summary>
		public void Save()
		{
			_userSettings.Save();
			_unifiedAuthSettings.Save();
			OnAccountChanged();//保存之后立刻更新主界面显示
		}

		/// <summary>
		/// 设置当前section为用户UserName的section                                                                                      
		/// </summary>
		/// <param name="userName"></param>
		public void SetCurrentSection(string userName)
		{
			// A failure is only logged. When no section matches, _sectionAuth keeps whatever it
			// pointed to before, while _userName has already been changed.
			try
			{
				//保存当前用户名到_userName变量中
				_userName = userName;

				// The name match is exact and case-sensitive. GetUserInfor, which the Auth*
				// properties use, ignores case, so the two can disagree for a name such as "Bob"
				// versus "bob".
				foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
				{
					if (sec.Name == SectionNameAuthAccountSetting && sec[EntryNameAuthUserName] == userName)
					{
						_sectionAuth = sec;
						break;
					}
				}
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 向unifiedAuth文件的一个section中写入用户的相关信息
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="nickName"></param>
		/// <param name="passWord"></param>
		/// <param name="autoLogin"></param>
		/// <param name="autoSave"></param>
		public void AddLoginUser(string userName, string nickName, string passWord, bool autoSave, bool autoLogin, bool news, bool life, bool finance, bool houseHold, bool scienceTechnology, bool music, bool sport, bool movie, bool health)
		{
			try
			{
				//检查是否用户名是一个空字符串
				if (string.IsNullOrEmpty(userName))
				{ return; }

				//加载user配置文件,检查是否要添加的用户名在其中已存在，存在则返回
				SimpleXmlConfiguration userSet = new SimpleXmlConfiguration();
				// Loads the per-user configuration for this user name. The user-side
				// AuthAccountSetting section built below is added to it and saved right away,
				// separately from Save.
				userSet.LoadUser(userName, ZennomexClientSettingConfig.UserSettingFile);
				// Returns without changes if any AuthAccountSetting section already has this exact
				// AuthUserName. In that case no password or care-topic data is updated either.
				// UpdateLoginUser covers existing users.
				foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
				{
					if (string.Compare(sec.Name, SectionNameAuthAccountSetting, true) == 0)
					{
						foreach (SimpleXmlEntry se in sec.Entries)
						{
							// The literal here equals EntryNameAuthUserName. The value comparison
							// is case-sensitive, so "Bob" and "bob" become two separate sections.
							if (se.Name == "AuthUserName" && se.Value == userName) return;
						}
					}
				}

				//检查完成，保存相关信息到unifiedAuth配置文件中
				_sectionAuth = _unifiedAuthSettings.AddSection(SectionNameAuthAccountSetting); ;
				// The password is stored as the hex string that Encrypt returns. If encryption
				// fails, an empty string is stored.
				_sectionAuth.AddEntry(EntryNameAuthUserName, userName);
				_sectionAuth.AddEntry(EntryNameAuthPassword, Encrypt(passWord));
				_sectionAuth.AddEntry(EntryNameAuthAutoSave, autoSave.ToString());
				_sectionAuth.AddEntry(EntryNameAuthAutoLogin, autoLogin.ToString());

				// At most one user may keep AuthAutoLogin true. Every other section holding "true"
				// is switched to "false", and the new user's own section is skipped by its
				// case-insensitive name match.
				if (autoLogin)//只能有一个用户为默认登录用户
				{
					foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAuthAccountSetting, true) == 0)
						{
							// Compares against "true" ignoring case, so stored values "True" (from
							// bool.ToString) and "true" are both treated as auto-login.
							if (string.Compare(sec[EntryNameAuthUserName], userName, true) != 0 && string.Compare(sec[EntryNameAuthAutoLogin], "true", true) == 0)
							{ sec[EntryNameAuthAutoLogin] = "false"; }
						}
					}

					ShowNextTime = true;//默认登录需要显示启动认证界面
				}


				// The nickname and care topics go into the per-user configuration, not into the
				// unified-auth one. For example, news=true and music=true store CareTopic as
				// "01,06,".
				SimpleXmlSection sectionUserInfo = userSet.AddSection(SectionNameAuthAccountSetting);
				sectionUserInfo.AddEntry(EntryNameAuthUserName, userName);
				sectionUserInfo.AddEntry(EntryNameAuthNickName, nickName);
				sectionUserInfo.AddEntry(EntryNameCareTopic, CreateCareTopicString(news, life, finance, houseHold, scienceTechnology, music, sport, movie, health));

				// Only the per-user file is written here. The unified-auth changes made above stay
				// in memory until Save is called.
				userSet.Save();

			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }

		}


		/// <summary>
		/// A null CareTopics falls through to the overload that records no topics, giving an empty
		/// CareTopic entry.
		/// </summary>
		public void AddLoginUser(string userName, string nickName, string passWord, bool autoSave, bool autoLogin, CareTopics ct)
		{
			if (ct != null)
			{
				AddLoginUser(userName, nickName, passWord, autoSave, autoLogin,
					ct.News, ct.Life, ct.Finance, ct.HouseHold, ct.ScienceTechnology, ct.Music, ct.Sport, ct.Movie, ct.Health);
			}
			else
			{
				AddLoginUser(userName, nickName, passWord, autoSave, autoLogin);
			}
		}
		/// <summary>
		/// 向unifiedAuth文件中写入user提交的信息
		/// </summary>
		/// <param name="loginUser"></param>
		public void AddLoginUser(LoginUserInfor loginUser)
		{
			// Copies every field of loginUser onto the full overload. The AutoSave, Sync and
			// SyncTime fields are not passed on: Sync and SyncTime have no parameter there, and
			// only AutoSave is forwarded.
			AddLoginUser(loginUser.UserName, loginUser.NickName, loginUser.PassWord, loginUser.AutoSave, loginUser.AutoLogin,
				loginUser.News, loginUser.Life, loginUser.Finance, loginUser.HouseHold, loginUser.ScienceTechnology,
				loginUser.Music, loginUser.Sport, loginUser.Movie, loginUser.Health);
		}
		/// <summary>
		/// 向unifiedAuth文件中写入user提交的信息
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="nickName"></param>
		/// <param name="passWord"></param>
		/// <param name="autoSave"></param>
		/// <param name="autoLogin"></param>
		public void AddLoginUser(string userName, string nickName, string passWord, bool autoSave, bool autoLogin)
		{
			// All nine topic flags are false, so CreateCareTopicString yields an empty string.
			AddLoginUser(userName, nickName, passWord, autoSave, autoLogin, false, false, false, false, false, false, false, false, false);
		}

		/// <summary>
		/// 向unifiedAuth文件中写入user提交的信息
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="nickName"></param>
		/// <param name="passWord"></param>
		public void AddLoginUser(string userName, string nickName, string passWord)
		{
			AddLoginUser(userName, nickName, passWord, false, false, false, false, false, false, false, false, false, false, false);
		}

		/// <summary>
		/// 向unifiedAuth文件中写入user提交的信息
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="passWord"></param>
		public void AddLoginUser(string userName, string passWord)
		{
			// Uses an empty nickname, and both autoSave and autoLogin are false.
			AddLoginUser(userName, string.Empty, passWord);
		}

		/// <summary>
		/// 更新UnifiedAuth配置文件的信息，认证登录返回的NickName同时更新user配置文件的_NickName字段
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="nickName"></param>
		/// <param name="password"></param>
		public void UpdateLoginUser(string userName, string nickName, string password)
		{
			try
			{
				// Null for every optional value means only the password is changed, plus the
				// nickname on the user side. If the user has no section yet, one is created that
				// holds just the name and password.
				UpdateLoginUser(userName, nickName, password, null, null, null, null, null);
			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}

		/// <summary>
		/// 更新用户信息， 打开或修改个人信息设置面板更新
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="autoSave"></param>
		/// <param name="autoLogin"></param>
		public void UpdateLoginUser(string userName, bool autoSave, bool autoLogin)
		{
			try
			{
				// bool.ToString gives "True" or "False". Both pass the case-insensitive validation
				// in the string overload.
				UpdateLoginUser(userName, null, null, autoSave.ToString(), autoLogin.ToString(), null, null, null);
			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}
		/// <summary>
		/// 更新用户信息 打开或修改个人信息设置面板更新
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <param name="autoSave"></param>
		/// <param name="autoLogin"></param>
		public void UpdateLoginUser(string userName, string password, bool autoSave, bool autoLogin)
		{
			try
			{
				UpdateLoginUser(userName, null, password, autoSave.ToString(), autoLogin.ToString(), null, null, null);
			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}

		/// <summary>
		///更新用户信息 个人设置面板更新
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="nickName"></param>
		/// <param name="password"></param>
		/// <param name="autoSave"></param>
		/// <param name="autoLogin"></param>
		/// <param name="Sync"></param>
		/// <param name="SyncTime"></param>
		/// <param name="ct"></param>
		public void UpdateLoginUser(string userName, string nickName, string password, bool autoSave, bool autoLogin, bool Sync, string SyncTime, CareTopics ct)
		{
			try
			{
				// Forwards to the string-typed overload, where the real work happens. Sync arrives
				// as "True" or "False".
				UpdateLoginUser(userName, nickName, password, autoSave.ToString(), autoLogin.ToString(), Sync.ToString(), SyncTime, ct);
			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}

		/// <summary>
		/// 更新UnifiedAuth配置文档的用户相关信息，封装位AuthAccoutSetting这个section，AutoLogin如果认证界面选择了选项需要必须设置
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="nickName"></param>
		/// <param name="password"></param>
		/// <param name="autoSave"></param>
		/// <param name="autoLogin"></param>
		/// <param name="sync"></param>
		/// <param name="SyncTime"></param>
		/// <param name="ct"></param>
		public void UpdateLoginUser(string userName, string nickName, string password, string autoSave, string autoLogin, string sync, string SyncTime, CareTopics ct)
		{
			// Each optional argument must be null, meaning keep as is, or "true"/"false" in any
			// case. Any other text, including an empty string, makes the whole call return without
			// changes. For example, autoSave "yes" or "" changes nothing at all.
			if (userName == null)
			{ return; }

			if (autoSave != null && string.Compare(autoSave, "true", true) != 0 && string.Compare(autoSave, "false", true) != 0)
			{ return; }

			if (autoLogin != null && string.Compare(autoLogin, "true", true) != 0 && string.Compare(autoLogin, "false", true) != 0)
			{ return; }

			// Calling ToString on a string returns the same value, so this check matches the two
			// above.
			if (sync != null && string.Compare(sync.ToString(), "true", true) != 0 && string.Compare(sync.ToString(), "false", true) != 0)
			{ return; }

			try
			{

				// Turning auto-login on for this user first switches it off for every other user.
				// It also makes ShowNextTime true, the same as in AddLoginUser.
				if (!string.IsNullOrEmpty(autoLogin) && autoLogin.ToLower() == "true")
				{
					foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAuthAccountSetting, true) == 0)
						{
							if (string.Compare(sec[EntryNameAuthUserName], userName, true) != 0 && string.Compare(sec[EntryNameAuthAutoLogin], "true", true) == 0)
							{ sec[EntryNameAuthAutoLogin] = "false"; }
						}
					}

					ShowNextTime = true;//默认登陆色，认证需要显示认证界面
				}

				//标志是否已经存在要查找的用户，在unifiedauth.set文件中
				bool _flag = false;

				// Updates the first section whose user name matches, ignoring case. Section names
				// are compared exactly here, but ignoring case in the auto-login loop above.
				foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
				{
					if (sec.Name == SectionNameAuthAccountSetting && string.Compare(sec[EntryNameAuthUserName], userName, true) == 0)
					{
						if (!string.IsNullOrEmpty(password))
						{
							// A null or empty password keeps the stored one. A non-empty password
							// replaces it with a new Encrypt result.
							sec[EntryNameAuthPassword] = Encrypt(password);
						}

						if (!string.IsNullOrEmpty(autoSave))
						{
							sec[EntryNameAuthAutoSave] = autoSave;
						}

						if (!string.IsNullOrEmpty(autoLogin))
						{
							sec[EntryNameAuthAutoLogin] = autoLogin;
						}

						_flag = true;
						break;
					}
				}

				// No section matched, so a new one is created. It gets the user name and whichever
				// optional values were given. Values that were not given are simply absent, and
				// readers then fall back to their defaults.
				if (!_flag)//未在unifiedAuth.set文件中找到该用户
				{
					SimpleXmlSection sectemp = _unifiedAuthSettings.AddSection(SectionNameAuthAccountSetting);
					sectemp[EntryNameAuthUserName] = userName;

					if (!string.IsNullOrEmpty(password))
					{
						sectemp[EntryNameAuthPassword] = Encrypt(password);
					}

					if (!string.IsNullOrEmpty(autoSave))
					{
						sectemp[EntryNameAuthAutoSave] = autoSave;
					}

					if (!string.IsNullOrEmpty(autoLogin))
					{
						sectemp[EntryNameAuthAutoLogin] = autoLogin;
					}
				}

				//User配置文档检查是否saection是否找到
				if (_sectionAuthInUser[EntryNameAuthUserName] == null)
				{ _sectionAuthInUser.AddEntry(EntryNameAuthUserName, userName); }

				// These user-side values all go to the single _sectionAuthInUser. Its AuthUserName
				// is written only while it is missing, so it keeps the first name ever stored.
				if (!string.IsNullOrEmpty(nickName))
				{ _sectionAuthInUser[EntryNameAuthNickName] = nickName; }

				if (!string.IsNullOrEmpty(sync))
				{ _sectionAuthInUser[EntryNameSync] = sync.ToString(); }

				if (!string.IsNullOrEmpty(SyncTime))
				{ _sectionAuthInUser[EntryNameSyncTime] = SyncTime; }

				if (ct != null)
				{ _sectionAuthInUser[EntryNameCareTopic] = CreateCareTopicString(ct.News, ct.Life, ct.Finance, ct.HouseHold, ct.ScienceTechnology, ct.Music, ct.Sport, ct.Movie, ct.Health); }

			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}

		/// <summary>
		/// Encodes the selected topics as two-digit codes, each followed by a comma, in a fixed
		/// order. CreateLoginUserInfor and CreateTopicsAccordingToString decode the same codes.
		/// </summary>
		private string CreateCareTopicString(bool news, bool life, bool finance, bool houseHold, bool scienceTechnology, bool music, bool sport, bool movie, bool health)
		{
			StringBuilder sb = new StringBuilder();
			// With news, sport and health selected, the result is "01,07,09,". With nothing
			// selected, it is the empty string.
			if (news) sb.Append("01,");
			if (life) sb.Append("02,");
			if (finance) sb.Append("03,");
			if (houseHold) sb.Append("04,");
			if (scienceTechnology) sb.Append("05,");
			if (music) sb.Append("06,");
			if (sport) sb.Append("07,");
			if (movie) sb.Append("08,");
			if (health) sb.Append("09,");
			return sb.ToString();
		}

		public void UpdateLoginUser(string userName, string nickName, string password, bool autoSave, bool autoLogin, bool Sync, string SyncTime)
		{
			UpdateLoginUser(userName, nickName, password, autoSave, autoLogin, Sync, SyncTime, null);
		}
		public void UpdateLoginUser(string userName, bool autoSave, bool autoLogin, bool Sync, string SyncTime, CareTopics ct)
		{
			UpdateLoginUser(userName, null, null, autoSave, autoLogin, Sync, SyncTime, ct);
		}

		/// <summary>
		/// 辅助函数，向entry写入值
		/// </summary>
		/// <param name="ct"></param>
		/// <param name="entry"></param>
		private void SetEntryValues(CareTopics ct, SimpleXmlEntry entry)
		{
			// Writes each topic flag as a named item of one entry, using the ItemName constants. A
			// null topic set or a null entry leaves the entry untouched.
			try
			{
				if (ct == null || entry == null) return;

				entry[ItemNameNews] = ct.News.ToString();
				entry[ItemNameLife] = ct.Life.ToString();
				entry[ItemNameFinance] = ct.Finance.ToString();
				entry[ItemNameHealth] = ct.Health.ToString();
				entry[ItemNameScienceTechnology] = ct.ScienceTechnology.ToString();
				entry[ItemNameMusic] = ct.Music.ToString();
				entry[ItemNameMovie] = ct.Movie.ToString();
				entry[ItemNameHouseHold] = ct.HouseHold.ToString();
				entry[ItemNameSport] = ct.Sport.ToString();
			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}

		/// <summary>
		/// 对认证界面中的话题选项复制
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="ct"></param>
		public void SetCareTopicsValues(string userName, CareTopics ct)
		{
			// Copies the stored topic flags into the caller's CareTopics object. The object is
			// left unchanged when the name is empty, the topic set is null, or no matching user
			// exists.
			if (string.IsNullOrEmpty(userName) || ct == null) return;

			// The topic flags come from the user-side section through CreateLoginUserInfor, so
			// every user name resolves to the same stored topics.
			LoginUserInfor ui = GetUserInfor(userName);
			if (ui == null) return;
			ct.News = ui.News;
			ct.Life = ui.Life;
			ct.Finance = ui.Finance;
			ct.Health = ui.Health;
			ct.ScienceTechnology = ui.ScienceTechnology;
			ct.Music = ui.Music;
			ct.Movie = ui.Movie;
			ct.HouseHold = ui.HouseHold;
			ct.Sport = ui.Sport;

		}


		/// <summary>
		/// 获取设置为默认登录的用户的信息
		/// </summary>
		/// <returns></returns>
		public LoginUserInfor GetDefaultUser()
		{
			// Returns null when no section has AuthAutoLogin "true" or when the scan throws.
			LoginUserInfor defaultUser = null;

			try
			{
				// Takes the first section whose AuthAutoLogin equals "true", ignoring case.
				// AddLoginUser and UpdateLoginUser keep at most one such section.
				foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
				{
					if (string.Compare(sec.Name, SectionNameAuthAccountSetting, true) == 0 &&
						string.Compare(sec[EntryNameAuthAutoLogin], "true", true) == 0)
					{
						CreateLoginUserInfor(ref defaultUser, sec, _sectionAuthInUser);
						// Besides reading the default user, this call repoints _sectionAuth at
						// that user's section.
						_sectionAuth = sec;//把改用户信息的section设置为当前section
						break;
					}
				}
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return null;
			}
			return defaultUser;
		}

		/// <summary>
		/// 根据用户名查询得到用户的信息
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public LoginUserInfor GetUserInfor(string userName)
		{
			// A null or empty name returns null without scanning. This is what GetLastLoginUser
			// returns when no last user is recorded.
			if (string.IsNullOrEmpty(userName)) { return null; }

			LoginUserInfor defaultUser = null;
			try
			{
				foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
				{
					// Both the section name and the user name are compared ignoring case, and
					// sections with no AuthUserName are skipped. The first match wins.
					if (string.Compare(sec.Name, SectionNameAuthAccountSetting, true) == 0 &&
						sec[EntryNameAuthUserName] != null &&
						string.Compare(sec[EntryNameAuthUserName], userName, true) == 0)
					{
						// CreateLoginUserInfor assigns a new LoginUserInfor through the ref
						// argument. It is returned straight away.
						CreateLoginUserInfor(ref defaultUser, sec, _sectionAuthInUser);

						return defaultUser;
					}
				}
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return null;
			}

			return defaultUser;
		}

		/// <summary>
		/// 辅助函数
		/// </summary>
		/// <param name="defaultUser"></param>
		/// <param name="sec"></param>
		/// <param name="secUserSetting"></param>
		private void CreateLoginUserInfor(ref LoginUserInfor defaultUser, SimpleXmlSection sec, SimpleXmlSection secUserSetting)
		{
			// When either section is null, the ref argument is not assigned, so callers keep
			// whatever value they passed in.
			if (sec == null || secUserSetting == null) return;

			// A fresh object is made on every call. Callers that collect results, such as
			// GetLoginUsers, therefore get distinct instances.
			defaultUser = new LoginUserInfor();

			defaultUser.UserName = sec[EntryNameAuthUserName];
			// Missing entries fall back to the second indexer argument. Here the nickname becomes
			// "", and the password decrypts from "".
			defaultUser.NickName = secUserSetting[EntryNameAuthNickName, ""];
			defaultUser.PassWord = Decrypt(sec[EntryNameAuthPassword, ""]);
			try
			{
				// Missing values give AutoSave false, AutoLogin false, Sync true and SyncTime 5.
				// If a stored value fails to parse, the error is logged and the object keeps only
				// the fields set before that point.
				defaultUser.AutoSave = bool.Parse(sec[EntryNameAuthAutoSave, false.ToString()]);
				defaultUser.AutoLogin = bool.Parse(sec[EntryNameAuthAutoLogin, false.ToString()]);

				defaultUser.Sync = bool.Parse(secUserSetting[EntryNameSync, true.ToString()]);
				defaultUser.SyncTime = int.Parse(secUserSetting[EntryNameSyncTime, 5.ToString()]);

				// Scans the user-side entries for CareTopic, ignoring case, and decodes only the
				// first one found. The user has no topics when the entry is absent.
				foreach (SimpleXmlEntry tmpEntry in secUserSetting.Entries)
				{

					if (string.Compare(tmpEntry.Name, EntryNameCareTopic, true) == 0)
					{

						// Each flag is true when its code occurs in the string. For "01,06," only
						// News and Music are true.
						defaultUser.News = tmpEntry.Value.IndexOf("01") >= 0;
						defaultUser.Life = tmpEntry.Value.IndexOf("02") >= 0;
						defaultUser.Finance = tmpEntry.Value.IndexOf("03") >= 0;
						defaultUser.HouseHold = tmpEntry.Value.IndexOf("04") >= 0;
						defaultUser.ScienceTechnology = tmpEntry.Value.IndexOf("05") >= 0;
						defaultUser.Music = tmpEntry.Value.IndexOf("06") >= 0;
						defaultUser.Movie = tmpEntry.Value.IndexOf("08") >= 0;
						defaultUser.Sport = tmpEntry.Value.IndexOf("07") >= 0;
						defaultUser.Health = tmpEntry.Value.IndexOf("09") >= 0;
						break;
					}
				}
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 获取所有的登录过的user
		/// </summary>
		/// <returns></returns>
		public List<LoginUserInfor> GetLoginUsers()
		{
			// Builds one entry for each unified-auth AuthAccountSetting section that has a user
			// name, in file order. The list is empty if no such section exists.
			List<LoginUserInfor> loginUsers = new List<LoginUserInfor>();
			LoginUserInfor defaultUser = null;

			// There is no try block here, unlike GetUserInfor, so an exception thrown while
			// enumerating sections reaches the caller.
			foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
			{
				if (String.Compare(sec.Name, "AuthAccountSetting", true) == 0 && sec[EntryNameAuthUserName] != null)
				{
					// Because every entry is built with the same _sectionAuthInUser, all users in
					// the list share one nickname, one sync setting and one topic set.
					CreateLoginUserInfor(ref defaultUser, sec, _sectionAuthInUser);

					loginUsers.Add(defaultUser);
				}
			}
			return loginUsers;
		}

		/// <summary>
		/// 获取上次登录过的user
		/// </summary>
		/// <returns></returns>
		public LoginUserInfor GetLastLoginUser()
		{
			// A missing LastLoginUserName yields null. GetUserInfor then returns null.
			string _lastLoginUserName = _sectionLastLogin[EntryNameLastLoginUserName];

			//以上一步得到的用户名获取完整的用户信息，返回
			return GetUserInfor(_lastLoginUserName);
		}
		/// <summary>
		/// 获取user配置文件中记录的登录过的用户的人数
		/// </summary>
		/// <returns></returns>
		public int GetLoginUserCount()
		{
			// Counts sections in the user configuration, not the unified-auth one. It counts each
			// section named exactly AuthAccountSetting, case-sensitive, whose AuthUserName is
			// non-empty.
			int i = 0;
			foreach (SimpleXmlSection sec in _userSettings.Sections)
			{
				if (String.Compare(sec.Name, "AuthAccountSetting") == 0)
				{
					foreach (SimpleXmlEntry entry in sec.Entries)
					{
						// The break means a qualifying section adds exactly one, however many
						// entries it holds. For example, two such sections give 2.
						if (!string.IsNullOrEmpty(sec[EntryNameAuthUserName]))
						{ i++; break; }
					}
				}
			}

			return i;
		}

		/// <summary>
		///  保存user配置文件之后，更新主界面的用户名的显示，保存登录用户信息， 当认证成功发送消息之后调用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public void OnUserInforChanged(object sender, UserInforArgs args)
		{
			// Raises UserInforChanged with the caller's sender and arguments. Nothing happens when
			// there are no subscribers.
			if (UserInforChanged != null)
			{ UserInforChanged(sender, args); }
		}

		/// <summary>
		/// 保存user配置文件之后，更新主界面的用户名的显示，账户改变时发送相应的消息，在个人设置面板被调用
		/// </summary>
		public void OnAccountChanged()
		{
			// Raised with this manager as the sender. Save calls it after both files are written.
			if (AccountChanged != null)
			{ AccountChanged(this, EventArgs.Empty); }
		}

		/// <summary>
		/// 根据字符串中包含的话题编号设置关注的话题
		/// </summary>
		/// <param name="strCareTopic"></param>
		public void CreateTopicsAccordingToString(string strCareTopic, CareTopics ct)
		{
			// Leaves ct untouched for a null or empty string. Otherwise every flag is set, so
			// topics absent from the string become false.
			if (string.IsNullOrEmpty(strCareTopic) || ct == null) return;

			ct.News = strCareTopic.IndexOf("01") >= 0;
			ct.Life = strCareTopic.IndexOf("02") >= 0;
			ct.Finance = strCareTopic.IndexOf("03") >= 0;
			ct.HouseHold = strCareTopic.IndexOf("04") >= 0;
			ct.ScienceTechnology = strCareTopic.IndexOf("05") >= 0;
			ct.Music = strCareTopic.IndexOf("06") >= 0;
			ct.Movie = strCareTopic.IndexOf("08") >= 0;
			ct.Sport = strCareTopic.IndexOf("07") >= 0;
			ct.Health = strCareTopic.IndexOf("09") >= 0;
		}

		#region 加密函数
		/// <summary>
		/// DES-encrypts the text with default mode and padding, then returns the cipher bytes as
		/// uppercase hex, two characters per byte. For example, a 5-byte input pads to one 8-byte
		/// block and yields 16 hex characters.
		/// </summary>
		public string Encrypt(string orig)
		{
			try
			{
				// The same string's ASCII bytes serve as both Key and IV. DES accepts only 8-byte
				// values, so this string must stay exactly eight ASCII characters, or the
				// assignments throw.
				string skey = "CHANGEME";
				DESCryptoServiceProvider desCrypt = new DESCryptoServiceProvider();
				// Encoding.Default is the machine's ANSI code page. Decrypt uses the same
				// encoding, so a value only round-trips if both ends use the same code page.
				byte[] originBuffer = Encoding.Default.GetBytes(orig);

				desCrypt.Key = Encoding.ASCII.GetBytes(skey);

				desCrypt.IV = Encoding.ASCII.GetBytes(skey);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, desCrypt.CreateEncryptor(), CryptoStreamMode.Write);

				cs.Write(originBuffer, 0, originBuffer.Length);
				// FlushFinalBlock writes the padded last block into the MemoryStream. Without it,
				// ms.ToArray would be missing the final cipher block.
				cs.FlushFinalBlock();
				StringBuilder sb = new StringBuilder();

				foreach (byte b in ms.ToArray())
				{
					// Each byte becomes two uppercase hex digits, for example 0x0A becomes "0A".
					// This keeps the stored value printable inside the XML.
					sb.AppendFormat("{0:X2}", b);
				}

				sb.ToString();
				string s = sb.ToString();
				return s;
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return string.Empty;
			}
		}
		#endregion


		#region 解密函数

		/// <summary>
		/// 解密函数,加密之后获取到的内容不是一个utf-8的字符串，是位数组，且含有不可显示字符，不便保存到xml
		/// 实际上是对这个数组操作,获取的位可以用16进制表示
		/// 这样的16进制数每2个数值获取到一个字节
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public string Decrypt(string code)
		{
			try
			{
				string skey = "CHANGEME";
				DESCryptoServiceProvider desCrypt = new DESCryptoServiceProvider();
				//2个16进制的数值代表一个字节
				byte[] originBuffer = new byte[code.Length / 2];
				// Reads two hex characters per byte. A trailing odd character is dropped, because
				// of the integer division by 2. For example, "3A" gives byte 58.
				int i;
				for (i = 0; i < code.Length / 2; i++)
				{
					// Non-hex characters throw FormatException, and a null code throws before this
					// point. Either way, the catch logs the error and returns an empty string.
					int Convert = System.Convert.ToInt32(code.Substring(i * 2, 2), 16);
					originBuffer[i] = (byte)Convert;
				}

				// The key and IV must match those in Encrypt, or FlushFinalBlock fails on the
				// padding and the method returns an empty string.
				desCrypt.Key = Encoding.ASCII.GetBytes(skey);
				desCrypt.IV = Encoding.ASCII.GetBytes(skey);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, desCrypt.CreateDecryptor(), CryptoStreamMode.Write);

				cs.Write(originBuffer, 0, originBuffer.Length);
				cs.FlushFinalBlock();
				StringBuilder sb = new StringBuilder();

				// Decodes the decrypted bytes with the same Encoding.Default that Encrypt used for
				// the plaintext.
				return Encoding.Default.GetString(ms.ToArray());
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return string.Empty;
			}
		}
		#endregion


		/// <summary>
		/// Empties the first AccountSetting section bound at construction and saves the user
		/// configuration at once. Other AccountSetting sections are left as they are.
		/// </summary>
		public void SetTabDefaultOption()
		{
			try
			{
				_section.Clear();
				_userSettings.Save();
			}
			catch (System.Exception ex)
			{ BrinovikTrace.Error(ex.ToString()); }
		}

		//////////////////////////////////////////////////////////////////////////
		//针对拨号的user信息，没有上述复杂的类似的过程，信息直接存放在user的section中，每个人只有一条用户信息的section ，区分于认证的user
		//////////////////////////////////////////////////////////////////////////


		#region Get and Set Code current adsl user

		/// <summary>
		/// 通过配置文档获取所有的拨号的user信息
		/// </summary>
		public List<AdslUserType> AdslUserInfo
		{
			get
			{
				AdslUserType adslUserInforCur;
				try
				{
					// Rebuilds the shared list from every AccountSetting section that has a
					// non-empty Account, in file order.
					_adslUserInfo.Clear();
					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						if (sec.Name == SectionNameAccountSetting && !string.IsNullOrEmpty(sec[EntryNameAccount]))//user配置文件中拨号用户的section是“AccountSetting”
						{
							adslUserInforCur = new AdslUserType();
							adslUserInforCur.AdslAccount = sec[EntryNameAccount, string.Empty];
							adslUserInforCur.AdslPass = Decrypt(sec[EntryNamePassword, string.Empty]);
							// A missing AutoSave reads as false and a missing AccessType as PPPoE.
							// A malformed value in any section makes the getter log the error and
							// return null instead of a list.
							adslUserInforCur.SavePass = bool.Parse(sec[EntryNameAutoSave, bool.FalseString]);
							adslUserInforCur.DialType = (AccessTypes)Enum.Parse(typeof(AccessTypes), sec[EntryNameAccessType, AccessTypes.PPPoE.ToString()]);


							_adslUserInfo.Add(adslUserInforCur);
						}
					}
					return _adslUserInfo;
				}
				catch (System.Exception ex)//获取user拨号用户信息出错
				{
					BrinovikTrace.Error(ex.ToString());
					return null;
				}
			}
		}

		/// <summary>
		/// 获取拨号时的一些信息，与拨号相关
		/// </summary>
		public DialConnectionState DialConnectionState
		{
			// Plain stored value. It is not read from or written to any configuration.
			get { return _dialConnectionState; }
			set { _dialConnectionState = value; }
		}

		public string CurrentAdslAccount
		{
			get { return _currentAdslAccount; }
			set { _currentAdslAccount = value; }
		}

		/// <summary>
		/// 查找拨号时最近一次使用的用户名
		/// </summary>
		public string LastAdslAccount
		{
			// The dial-up default account is marked by the section's own Value being "default".
			// Each use of this getter scans for that mark first.
			get
			{
				try
				{
					string account = string.Empty;

					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						// The first AccountSetting section marked "default", ignoring case,
						// supplies the account. Its Account can be null if that entry is missing.
						if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
							string.Compare(sec.Value, "default", true) == 0)
						{
							account = sec[EntryNameAccount];
							return account;
						}
					}

					// Fallback when nothing is marked: the first section with a non-empty Account.
					// That section is then marked "default" in memory, so this read changes the
					// configuration.
					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0)
						{
							account = sec[EntryNameAccount];

							if (!string.IsNullOrEmpty(account))
							{
								// The mark persists only when Save is called later. No section
								// qualifying gives an empty string.
								sec.Value = "default";
								return account;
							}
						}
					}

					return account;
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return string.Empty;
				}
			}

			// Clears every mark, then marks the first section whose Account equals the value,
			// ignoring case. If none matches, no section is left marked.
			set
			{
				try
				{
					// This loop matches section names case-sensitively, while the marking loop
					// below ignores case.
					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						if (String.Compare(SectionNameAccountSetting, sec.Name) == 0 && !String.IsNullOrEmpty(sec.Value))
						{
							sec.Value = string.Empty;
						}
					}

					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
							string.Compare(sec[EntryNameAccount], value, true) == 0)
						{
							sec.Value = "default";
							return;
						}
					}

				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
				}
			}
		}

		/// <summary>
		/// 根据当前的user返回除对应的账户，账户取自拨号的user信息列表，密码信息等取自拨号程序的相应的user的section
		/// </summary>
		public string Account
		{
			get
			{

				// Reads the same value as LastAdslAccount, including its side effect of marking a
				// fallback section.
				return LastAdslAccount;
			}
			set
			{
				// The default mark is set first. UpdateAdslUserInfo(value) then clears it again,
				// and re-marks the account's section or creates one.
				LastAdslAccount = value;
				UpdateAdslUserInfo(value);
			}
		}


		/// <summary>
		/// 获取或者设置拨号的用户密码
		/// </summary>
		public string Password
		{
			get
			{
				try
				{
					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						// LastAdslAccount is re-evaluated for every section compared, and the
						// account comparison ignores case. The first match supplies the password.
						if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
							string.Compare(sec[EntryNameAccount], LastAdslAccount, true) == 0)
						{
							return Decrypt(sec[EntryNamePassword]);
						}
					}
					return string.Empty;
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return string.Empty;
				}
			}
			set
			{
				// Unlike the getter, this setter has no try block, and it updates every matching
				// section rather than just the first.
				foreach (SimpleXmlSection sec in _userSettings.Sections)
				{
					if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
						string.Compare(sec[EntryNameAccount], LastAdslAccount, true) == 0)
					{
						// The value is encrypted whatever the AutoSave flag says.
						// UpdateAdslUserInfo, by contrast, stores an empty password when saving is
						// off.
						sec[EntryNamePassword] = Encrypt(value);
					}
				}
			}
		}


		/// <summary>
		/// 获取或者设置拨号的用户的接入方式，默认是宽带
		/// </summary>
		public AccessTypes AccessType
		{
			get
			{
				try
				{
					string _strATypes = string.Empty;
					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
							string.Compare(sec[EntryNameAccount], LastAdslAccount, true) == 0)
						{
							// A matching section without AccessType yields PPPoE.
							_strATypes = sec[EntryNameAccessType, AccessTypes.PPPoE.ToString()];
							break;
						}
					}
					// When no section matches, an empty string reaches Enum.Parse and throws. The
					// catch then returns PPPoE.
					return (AccessTypes)Enum.Parse(typeof(AccessTypes), _strATypes);
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					// Any parse failure, such as a stored value that names no AccessTypes member,
					// falls back to PPPoE.
					return AccessTypes.PPPoE;
				}
			}

			set
			{
				foreach (SimpleXmlSection sec in _userSettings.Sections)
				{
					if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
						string.Compare(sec[EntryNameAccount], LastAdslAccount, true) == 0)
					{
						sec[EntryNameAccessType] = value.ToString();
						break;
					}
				}
			}
		}

		/// <summary>
		/// 获取或者设置密码是否保存的标志
		/// </summary>
		public bool IsSavePassword
		{
			get
			{
				try
				{
					bool _isSavePass = false;
					foreach (SimpleXmlSection sec in _userSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
							string.Compare(sec[EntryNameAccount], LastAdslAccount, true) == 0)
						{
							// A missing AutoSave reads as false. A non-boolean value throws, and
							// the catch returns false.
							_isSavePass = bool.Parse(sec[EntryNameAutoSave, bool.FalseString]);
							break;
						}
					}
					return _isSavePass;
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return false;
				}
			}

			set
			{
				foreach (SimpleXmlSection sec in _userSettings.Sections)
				{
					if (string.Compare(sec.Name, SectionNameAccountSetting, true) == 0 &&
						string.Compare(sec[EntryNameAccount], LastAdslAccount, true) == 0)
					{
						sec[EntryNameAutoSave] = value.ToString();
						break;
					}
				}
			}
		}

		/// <summary>
		///  属性，调用该属性需要提前调用SetCurrentSection来设置当前的用户名_userName， 该属性表示界面是否需要保存用户信息
		/// </summary>
		public bool AuthAutoSave
		{
			get
			{
				try
				{

					// Looks up the name last passed to SetCurrentSection. An unknown or empty name
					// gives false.
					LoginUserInfor loginUser = GetUserInfor(_userName);

					if (loginUser != null) { return loginUser.AutoSave; }
					else
					{
						return false;
					}
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return false;
				}
			}
		}

		/// <summary>
		/// 属性，调用该属性需要提前调用SetCurrentSection来设置当前的用户名_userName， 该属性表示界面是否需要自动登录
		/// </summary>
		public bool AuthAutoLogin
		{
			get
			{
				try
				{
					LoginUserInfor loginUser = GetUserInfor(_userName);

					if (loginUser != null) { return loginUser.AutoLogin; }
					else
					{ return false; }
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return false;
				}
			}
		}

		/// <summary>
		/// 属性，调用该属性需要提前调用SetCurrentSection来设置当前的用户名_userName， 该属性表示认证是否同步
		/// </summary>
		public bool Sync
		{
			get
			{
				try
				{
					LoginUserInfor loginUser = GetUserInfor(_userName);

					if (loginUser != null) { return loginUser.Sync; }
					else
					{ return false; }
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return false;
				}
			}
		}

		/// <summary>
		/// 属性，调用该属性需要提前调用SetCurrentSection来设置当前的用户名_userName， 该属性表示认证同步时间
		/// </summary>
		public int SyncTime
		{
			get
			{
				try
				{
					LoginUserInfor loginUser = GetUserInfor(_userName);

					if (loginUser != null) { return loginUser.SyncTime; }
					else
					{ return 0; }
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return 0;
				}
			}
		}

		/// <summary>
		///  默认登录(认证)是否显示下次登录时询问
		/// </summary>
		public bool ShowNextTime
		{
			get
			{
				try
				{
					// A missing entry passes null to bool.Parse, which throws. The catch turns
					// that into true.
					return bool.Parse(_sectionDefaultLogin[EntryNameShowDefaultDialogNextTime]);
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					// Treats an unreadable setting as "show the dialog".
					return true;
				}
			}
			set
			{
				// Stores "True" or "False" in the DefaultLogin section.
				_sectionDefaultLogin[EntryNameShowDefaultDialogNextTime] = value.ToString();

				// Setting false also clears AuthAutoLogin on every user. As a result,
				// GetDefaultUser returns null until someone turns auto-login on again.
				if (!value)
				{ //取消所有用户的自动登录
					foreach (SimpleXmlSection sec in _unifiedAuthSettings.Sections)
					{
						if (string.Compare(sec.Name, SectionNameAuthAccountSetting, true) == 0 &&
							string.Compare(sec[EntryNameAuthAutoLogin], "true", true) == 0)
						{
							sec[EntryNameAuthAutoLogin] = "false";
						}
					}
				}
			}
		}

		/// <summary>
		/// 获取或者设置默认的登录模式（拨号模式/认证模式）
		/// </summary>
		public bool LoginMode
		{
			get
			{
				try
				{
					// A missing or malformed entry makes this false after logging. The two login
					// modes map to true and false, and false is the fallback.
					return bool.Parse(_sectionDefaultLogin[EntryNameLoginMode]);
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return false;
				}
			}
			set
			{
				_sectionDefaultLogin[EntryNameLoginMode] = value.ToString();
			}
		}

		public bool IsFirstLogin
		{
			get
			{
				try
				{
					// A missing entry reads as TrueString, so the answer is true unless the entry
					// explicitly says False.
					return bool.Parse(_sectionFirstLogin[EntryNameFirstLogin, bool.TrueString]);
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return true;
				}
			}
			set
			{
				_sectionFirstLogin[EntryNameFirstLogin] = value.ToString();
			}
		}

		/// <summary>
		/// 获取或者设置最近一次登录的用户名
		/// </summary>
		public string LastLoginUserName
		{
			get
			{
				try
				{
					// Returns null, not an empty string, when the entry is missing. The catch only
					// handles an exception thrown by the indexer.
					return _sectionLastLogin[EntryNameLastLoginUserName];
				}
				catch (System.Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					return string.Empty;
				}
			}

			set
			{
				_sectionLastLogin[EntryNameLastLoginUserName] = value;
			}
		}
		#endregion

		#region 类方法

		/// <summary>
		/// 向user配置文件中保存拨号用户的信息(就是拨号用户的信息管理)
		/// </summary>
		/// <param name="account"></param>
		/// <param name="pass"></param>
		/// <param name="type"></param>
		public void UpdateAdslUserInfo(string account, string pass, bool savePass, AccessTypes type)
		{
			//基本的防守判断
			if (string.IsNullOrEmpty(account))
			{
				// A null or empty account changes nothing, and existing default marks are kept.
				return;
			}

			// Clears every default mark first, so the section this method touches ends up as the
			// only marked account.
			foreach (SimpleXmlSection sec in _userSettings.Sections)
			{
				if (String.Compare(SectionNameAccountSetting, sec.Name) == 0 && !String.IsNullOrEmpty(sec.Value))
				{
					sec.Value = string.Empty;//先去掉上一个section的最近登录使用到的账户的设置，以便修改改账户信息时找准目标
				}
			}


			// Stage one updates an existing section. The account comparison is case-sensitive
			// here, unlike the lookups in the Account-related properties.
			foreach (SimpleXmlSection sec in _userSettings.Sections)
			{
				//用户列表中有要添加的账户，要更新
				if (string.Compare(SectionNameAccountSetting, sec.Name) == 0 &&
					string.Compare(sec[EntryNameAccount], account) == 0)
				{
					// With savePass false, the stored password is blanked, so a later
					// UpdateAdslUserInfo(account) sees nothing to keep.
					sec[EntryNameAutoSave] = savePass.ToString();
					sec[EntryNamePassword] = savePass ? Encrypt(pass) : string.Empty;
					sec[EntryNameAccessType] = type.ToString();
					sec.Value = "default";

					return;
				}
			}

			// Stage two reuses the first AccountSetting section with an empty Account before
			// anything new is added. For example, a section left empty by SetTabDefaultOption is
			// filled again here.
			foreach (SimpleXmlSection sec in _userSettings.Sections)
			{
				//用户列表中没有，如果有空的account，应该添加
				if (string.Compare(SectionNameAccountSetting, sec.Name) == 0 &&
					string.IsNullOrEmpty(sec[EntryNameAccount]))
				{
					sec[EntryNameAccount] = account;
					sec[EntryNameAutoSave] = savePass.ToString();
					sec[EntryNamePassword] = savePass ? Encrypt(pass) : string.Empty;
					sec[EntryNameAccessType] = type.ToString();
					sec.Value = "default";

					return;
				}
			}

			//最后一种情况，用户列表中没有，也没什么可以空闲的account，那么添加一个新的
			SimpleXmlSection _section = _userSettings.AddSection(SectionNameAccountSetting);
			// Stage three appends a section. In this path, an unsaved password writes no Password
			// entry at all instead of an empty one.
			_section[EntryNameAccount] = account;
			_section[EntryNameAutoSave] = savePass.ToString();
			if (savePass)
			{ _section[EntryNamePassword] = Encrypt(pass); }
			_section[EntryNameAccessType] = type.ToString();
			_section.Value = "default";//表示该账户为最近一次使用的
		}

		public void UpdateAdslUserInfo(string account, string pass, bool savePass)
		{
			// Keeps the account's existing access type, or uses PPPoE for a new account or a
			// missing entry, so changing only the password does not reset it.
			AccessTypes type = AccessTypes.PPPoE;
			// A stored access type that names no AccessTypes member makes Enum.Parse throw out of
			// this method, since there is no catch here.
			SimpleXmlSection sec = FindAdslSection(account);
			if (sec != null)
			{ type = (AccessTypes)Enum.Parse(typeof(AccessTypes), sec[EntryNameAccessType, AccessTypes.PPPoE.ToString()]); }
			UpdateAdslUserInfo(account, pass, savePass, type);
		}

		public void UpdateAdslUserInfo(string account, string pass)
		{
			// An empty password means "do not save", so any stored password is cleared. A
			// non-empty one is encrypted and kept.
			if (string.IsNullOrEmpty(pass))
			{ UpdateAdslUserInfo(account, string.Empty, false); }
			else //修改密码时使用，如果密码不为空则保存
			{ UpdateAdslUserInfo(account, pass, true); }

		}

		/// <summary>
		///直接保存用于切换用户账户时，保留已保存的密码
		///拨号信息保存在user配置文档中
		/// </summary>
		/// <param name="account"></param>
		public void UpdateAdslUserInfo(string account)
		{
			// Switches to an account while keeping its saved password. AutoSave must hold a
			// boolean string, or bool.Parse throws to the caller.
			SimpleXmlSection sec = FindAdslSection(account);
			if (sec != null && bool.Parse(sec[EntryNameAutoSave, bool.FalseString]))
			{
				// Decrypts and re-encrypts the stored password, so it is stored again unchanged
				// while the default mark moves to this account.
				UpdateAdslUserInfo(account, Decrypt(sec[EntryNamePassword, string.Empty]), true);
				return;
			}
			// An unknown account, or one without a saved password, is stored or updated with no
			// password and AutoSave false.
			UpdateAdslUserInfo(account, string.Empty);
		}

		private SimpleXmlSection FindAdslSection(string account)
		{
			// Returns the first section whose Account equals the argument, case-sensitive, or null
			// when none matches.
			foreach (SimpleXmlSection sec in _userSettings.Sections)
			{
				if (string.Compare(SectionNameAccountSetting, sec.Name) == 0 &&
					string.Compare(sec[EntryNameAccount], account) == 0)
				{ return sec; }
			}
			return null;
		}

		public void DelAdslUserInfo(string account)
		{
			// Removes only the first section whose Account is equal to the argument, then stops.
			// Returning straight after RemoveSection avoids carrying on with shifted indexes. The
			// change persists only through Save.
			for (int i = 0; i < _userSettings.Sections.Count; i++)
			{
				if (string.Compare(SectionNameAccountSetting, _userSettings.Sections[i].Name) == 0 &&
					_userSettings.Sections[i][EntryNameAccount] == account)
				{
					_userSettings.RemoveSection(_userSettings.Sections[i]);

					return;
				}
			}
		}
		#endregion

		#region 事件处理

		/// <summary>
		/// 为了当有用户信息改变时，及时更新到主界面的显示，
		/// 主用户界面应该能访问到这个事件，这个事件调用其事件处理程序
		/// </summary>
		public event EventHandler<UserInforArgs> UserInforChanged = null;
		/// <summary>
		/// Raised by OnAccountChanged. Save calls that after both configurations are written.
		/// </summary>
		public event EventHandler AccountChanged = null;

		#endregion
	}
}
