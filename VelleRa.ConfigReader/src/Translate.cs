/*
 * Migrates settings from older client releases into the new configuration managers, driven by two
 * completion flags under a local-machine registry key. BeginTranslate runs the version-1 ADSL
 * account import first and then the 2.2 migration, each only when its flag value is present and
 * not yet 1, and sets that flag to 1 when the step reports success so the step is not repeated.
 * The 2.2 migration has a fixed order: login accounts are copied first because that step fills
 * Loginlist, which the settings copy then walks user by user; the default-browser step follows,
 * and the old data folder is deleted last only if _translateSuccess is still true.
 * ClientConfiguration.Instance is shared state that is re-initialized for one user after another,
 * so every read from it reflects whichever user was loaded most recently. Most failures are logged
 * and either recorded in _translateSuccess or returned as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using VelleRa.GeneralSetting;
using VelleRa.ExtensionSetting;
using VelleRa.ApplySetting;
using VelleRa.Base;
using VelleRa.Common;


namespace VelleRa.ConfigReader
{
    // Inside the namespace, so that the reader's own managers are found before the client's
    // managers of the same names in namespace VelleRa.
    using VelleRa.ConfigReader.GeneralSetting;
    using VelleRa.ConfigReader.ExtensionSetting;
    using VelleRa.ConfigReader.ApplySetting;
    using VelleRa.ConfigReader.CustomSetting;

    /// <summary>
    /// Nothing ever resets _translateSuccess to true, so once a step on an instance fails, every
    /// later Trnaslate call on that same instance also returns false.
    /// </summary>
    public class Translate
    {
        /// <summary>
        /// These four managers are created in TranslateConfigSetting and then filled and saved by
        /// GetDefaultSetting and GetUserSetting, which rely on them already being assigned.
        /// </summary>
        private ExtensionSettingMgr _newExtensionSettingMgr;
        private GeneralSettingMgr _newGeneralSettingMgr;
        private ApplySettingMgr _newApplySettingMgr;
        private CustomSettingMgr _newCustomSettingMgr;
        /// <summary>
        /// Assigned by Transfer22to25 with the old login users; TranslateConfigSetting and
        /// GetUserSetting iterate it, so it must be set before they run, and a foreach over it
        /// while it is still null throws into TranslateConfigSetting's catch.
        /// </summary>
        private List<LoginUserInfor> Loginlist;

        /// <summary>
        /// Starts true and is only cleared by failing steps; it decides what Trnaslate returns and
        /// whether DeleteOldConfig removes the old folder.
        /// </summary>
        private bool _translateSuccess = true;

        public void BeginTranslate()
        {
            try
            {
                string keyName = @"SOFTWARE\ElveFen\Brinovik";
                // OpenSubKey returns null when the key does not exist; it is opened writable
                // because the completion flags are written back, and a denied open throws into the
                // catch below.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, true);
                //Translate old configuration

                if (key == null)
                {
                    // Without the key there are no flags to read or set, so neither migration step
                    // runs.
                    _translateSuccess = false;
                    return;
                }


                //If it needs translate from v1.0, execute it.
                //If failed or cancelled, return false and it will be execute at next time.
                //If success, set a key to registry and never execute it again.
                object val1 = key.GetValue("UpdateFromV1Completed");
                // A missing value skips the step entirely; only a value that exists and is not 1
                // triggers the import.
                if (val1 != null)
                {
                    // The unboxing cast needs the value stored as a DWORD; any other type throws,
                    // and the outer catch then also skips the 2.2 check below.
                    int b1 = (int)val1;
                    // The && short-circuits, so Transfer1to25 runs only while the flag is not 1; a
                    // false result leaves the flag unchanged and the import is tried again on the
                    // next call.
                    if (b1 != 1 && Transfer1to25())
                    {
                        key.SetValue("UpdateFromV1Completed", 1);
                    }
                }

                // Checked regardless of the v1 outcome, with the same missing-value and cast
                // rules; the flag is set only when Trnaslate returns true.
                object val2 = key.GetValue("UpdatedFromV2.2Completed");
                if (val2 != null)
                {
                    int b2 = (int)val2;
                    if (b2 != 1 && Trnaslate())
                    {
                        key.SetValue("UpdatedFromV2.2Completed", 1);
                    }
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 升级到2.2版本
        /// </summary>
        /// <returns>是否成功</returns>
        private bool Trnaslate()
        {
            try
            {
                // Must run first, because it assigns Loginlist, which the settings copy iterates.
                TranslateAccount();

                TranslateConfigSetting();

                // Errors here are only logged and never clear _translateSuccess, so the browser
                // step cannot block the migration from being marked done.
                SetDefaultExplorer();

                // Runs last so the old folder is kept whenever any earlier step cleared
                // _translateSuccess.
                DeleteOldConfig();

                // Returns the shared flag rather than per-step results, so an empty login list,
                // for which Transfer22to25 returns false without clearing the flag, still counts
                // as success.
                return _translateSuccess;

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 是否需要重设默认浏览器
        /// </summary>
        private void SetDefaultExplorer()
        {
            try
            {
                // Only when the old client was the registered default browser: first
                // ResumeIEAsDefault runs, then the new client registers itself as default.
                if (OldRegistHelper.IsOldClientDefaultExplorer)
                {
                    OldRegistHelper.ResumeIEAsDefault();
                    WrappedRegistryOperaton.SetAsDefaultExplorer();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 删除之前版本数据
        /// </summary>
        private void DeleteOldConfig()
        {
            try
            {
                // Recursive delete of the old folder under the roaming application data path; if
                // the folder is absent Directory.Delete throws, which is only logged and leaves
                // success unchanged.
                if (_translateSuccess)
                {
                    string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                        + "\\ZennomexExplorer";
                    System.IO.Directory.Delete(folder, true);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 初始化用户设置数据
        /// </summary>
        private void TranslateAccount()
        {
            try
            {
                // The false result for an empty login list is ignored here; Transfer22to25 catches
                // its own exceptions and clears _translateSuccess itself.
                Transfer22to25();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                _translateSuccess = false;
            }
        }

        /// <summary>
        /// 升级用户登录数据
        /// </summary>
        /// <returns>是否成功</returns>
        private bool Transfer22to25()
        {
            try
            {
                string lastUser = ClientConfiguration.Instance.AccountManager.LastLoginUserName;
                UserStatusConfigMgr _newManager = new UserStatusConfigMgr();
                _newManager.LastLogonUser = lastUser;

                // Loginlist is assigned before the empty check, so later steps see an empty list
                // rather than null when no users exist; returning early skips Save, so nothing is
                // written.
                Loginlist = ClientConfiguration.Instance.AccountManager.GetLoginUsers();
                if (Loginlist.Count == 0)
                    return false;

                // Every user is copied with password and flags; AutoLogonUser is overwritten for
                // each auto-login user, so the last one in list order wins, e.g. A(auto), B,
                // C(auto) gives C.
                foreach (LoginUserInfor infor in Loginlist)
                {
                    _newManager.AddNewUser(infor.UserName, infor.PassWord, infor.AutoSave, infor.AutoLogin);
                    if (infor.AutoLogin)
                    {
                        _newManager.AutoLogonUser = infor.UserName;
                    }
                }
                _newManager.Save();
                return true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                _translateSuccess = false;
                return false;
            }
        }

        /// <summary>
        /// 升级V1.0
        /// </summary>
        /// <returns>返回升级是否成功</returns>
        private bool Transfer1to25()
        {
            try
            {
                v1 old = new v1();
                List<AdslUserType> list = old.GetV1();
                // Null or empty v1 data returns false, leaving the flag unset so the import is
                // attempted again next time.
                if (list == null || list.Count == 0)
                    return false;

                string DefaultPass = string.Empty;
                GeneralSettingMgr _nMgr = new GeneralSettingMgr();
                _nMgr.Initialize();
                AdslCollection _adslColl = new AdslCollection();
                // Starts from the accounts already stored in the new general settings, so those
                // entries are kept and not duplicated.
                _adslColl.AddRange(_nMgr.AdslUserInfo);

                foreach (AdslUserType uTemp in list)
                {
                    // An entry with an empty account supplies DefaultPass; with several such
                    // entries the last wins, and with none it stays empty.
                    if (uTemp.AdslAccount == string.Empty)
                    {
                        DefaultPass = uTemp.AdslPass;
                    }
                    // Matching is by account only: a v1 entry whose account already exists is
                    // dropped without updating its password, and duplicates inside the v1 list are
                    // dropped too because each added entry joins the same collection.
                    if (!Containt(_adslColl, uTemp))
                    {
                        Adsl _adsl = new Adsl();
                        _adsl.Account = uTemp.AdslAccount;
                        _adsl.Password = uTemp.AdslPass;
                        _adslColl.Add(_adsl);
                    }
                }
                // Receives DefaultPass exactly as computed in the loop above, i.e. the AdslPass of
                // the last empty-account entry or an empty string.
                _nMgr.LastAdslDialUser = DefaultPass;
                _nMgr.AdslUserInfo = _adslColl;
                _nMgr.Save();

                return true;
            }
            catch
            {
                // Any exception yields false without logging, so the flag stays unset and the
                // import is retried.
                return false;
            }
        }

        /// <summary>
        /// Linear scan using string ==, an ordinal case-sensitive comparison; returns true at the
        /// first account match and false for an empty collection.
        /// </summary>
        private bool Containt(AdslCollection collection, AdslUserType aut)
        {
            foreach (Adsl adsl in collection)
            {
                if (adsl.Account == aut.AdslAccount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置数据升级
        /// </summary>
        private void TranslateConfigSetting()
        {
            try
            {
                _newExtensionSettingMgr = new ExtensionSettingMgr();
                _newGeneralSettingMgr = new GeneralSettingMgr();
                _newApplySettingMgr = new ApplySettingMgr();
                _newCustomSettingMgr = new CustomSettingMgr();

                // Only these two are initialized here; the apply and custom managers are
                // initialized in GetDefaultSetting with an empty name and again per user in
                // GetUserSetting.
                _newExtensionSettingMgr.Initialize();
                _newGeneralSettingMgr.Initialize();

                //Adsl 与系统配置文件 无关 所以需要单独处理
                List<AdslUserType> auTypeList = ClientConfiguration.Instance.AccountManager.AdslUserInfo;
                // Seeded from whichever user ClientConfiguration.Instance currently has loaded,
                // copying password, save flag and the dial type's enum name.
                AdslCollection _adslColl = new AdslCollection();
                if (auTypeList.Count > 0)
                {
                    foreach (AdslUserType auType in auTypeList)
                    {
                        Adsl adsl = new Adsl();
                        adsl.Account = auType.AdslAccount;
                        adsl.Password = auType.AdslPass;
                        adsl.SavePassword = auType.SavePass;
                        adsl.SwichType = auType.DialType.ToString();
                        _adslColl.Add(adsl);
                    }
                }                                

                // Merges each login user's accounts by Account, first occurrence wins: seed a,b
                // plus a user's b,c gives a,b,c, with b keeping the seed's password.
                foreach (LoginUserInfor infor in Loginlist)
                {
                    // Initialize replaces the shared Instance state, so every following read
                    // returns this user's old settings.
                    ClientConfiguration.Instance.Initialize(infor.UserName);
                    auTypeList = ClientConfiguration.Instance.AccountManager.AdslUserInfo;
                    if (auTypeList.Count > 0)
                    {
                        foreach (AdslUserType auType in auTypeList)
                        {

                            bool isContain = false;
                            foreach (Adsl _adsls in _adslColl)
                            {
                                if (_adsls.Account == auType.AdslAccount)
                                {
                                    isContain = true;
                                    break;
                                }
                            }
                            if (!isContain)
                            {
                                Adsl adsl = new Adsl();
                                adsl.Account = auType.AdslAccount;
                                adsl.Password = auType.AdslPass;
                                adsl.SavePassword = auType.SavePass;
                                adsl.SwichType = auType.DialType.ToString();
                                _adslColl.Add(adsl);
                            }
                        }
                    }

                    
                }
                // Only a non-empty merged list replaces the AdslUserInfo loaded by Initialize; it
                // must be assigned before GetDefaultSetting, which checks LastAdslDialUser against
                // this list and saves the general manager.
                if (_adslColl.Count > 0)
                {
                    _newGeneralSettingMgr.AdslUserInfo = _adslColl;
                }


                string[] str;
                SearchHistroyCollection secoll;
                string currentSearchString;

                // Defaults are written and saved first, then GetUserSetting overwrites the
                // per-user apply and custom values; the out/ref values end up holding the last
                // user's data.
                GetDefaultSetting(out str, out secoll, out currentSearchString);

                GetUserSetting(ref str, ref secoll, ref currentSearchString);




            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                _translateSuccess = false;
            }
        }

        /// <summary>
        /// 读取默认设置信息并设置到各Mgr中
        /// </summary>
        /// <param name="str"></param>
        /// <param name="secoll"></param>
        /// <param name="currentSearchString"></param>
        private void GetDefaultSetting(out string[] str, out SearchHistroyCollection secoll, out string currentSearchString)
        {
            string lastUserName = ClientConfiguration.Instance.AccountManager.LastLoginUserName;

            // The default values below are read from the last logged-in user's old configuration.
            ClientConfiguration.Instance.Initialize(lastUserName);

            _newGeneralSettingMgr.AlwaysCheckDefaultExplorer
                = ClientConfiguration.Instance.GeneralSettingManager.AlwaysCheckDefaultExplorer;

            _newGeneralSettingMgr.AutoDialUp
                = ClientConfiguration.Instance.GeneralSettingManager.AutoDialUp;

            _newGeneralSettingMgr.AutoStartUpClient
                = ClientConfiguration.Instance.GeneralSettingManager.AutoStartupClient;

            _newGeneralSettingMgr.IsOverTimeAlert
                = ClientConfiguration.Instance.GeneralSettingManager.IsOverTimeAlert;

            _newGeneralSettingMgr.OverTimeAlertText
                = ClientConfiguration.Instance.GeneralSettingManager.OverTimePrompt;

            List<PageInformation> pgList = ClientConfiguration.Instance.GeneralSettingManager.GetOpenUrlList();
            PageCollection pgColl = new PageCollection();
            foreach (PageInformation information in pgList)
            {
                Page page = new Page();
                page.Url = information.PageUrl;
                pgColl.Add(page);
            }
            _newGeneralSettingMgr.LastPageList = pgColl;

            string lastAccount = ClientConfiguration.Instance.AccountManager.LastAdslAccount;
            // LastAdslDialUser changes only when the old last account matches an account in the
            // merged list; otherwise the value loaded by Initialize stays.
            foreach (Adsl adsl in _newGeneralSettingMgr.AdslUserInfo)
            {
                if (string.Equals(adsl.Account, lastAccount))
                {
                    _newGeneralSettingMgr.LastAdslDialUser
                        = lastAccount;
                }
            }



            int overTime = ClientConfiguration.Instance.GeneralSettingManager.OverTime;
            // A TimeSpan tick is 100 ns, so multiplying by 10,000,000 treats the old value as
            // seconds: 90 becomes 900,000,000 ticks, i.e. 1 min 30 s; the long literal makes the
            // product 64-bit, so large values do not overflow int.
            TimeSpan overTimeSpan = new TimeSpan(overTime * 10000000L);
            _newGeneralSettingMgr.OverTime = overTimeSpan;
            _newGeneralSettingMgr.ReplaceAlert
                = ClientConfiguration.Instance.GeneralSettingManager.IsOverTimeRepeatedAlert;

            // Stored as the enum member's name, as PopupLevel is below.
            _newGeneralSettingMgr.StartUpPage
                = ClientConfiguration.Instance.GeneralSettingManager.StartupTabsType.ToString();

            _newGeneralSettingMgr.WindowLocation
                = ClientConfiguration.Instance.UISettingManager.WindowLocation;
            _newGeneralSettingMgr.WindowSize
                = ClientConfiguration.Instance.UISettingManager.WindowSize;
            _newGeneralSettingMgr.WindowState
                = ClientConfiguration.Instance.UISettingManager.WindowState;

            AllowCollection aColl = new AllowCollection();
            string[] strtemp = ClientConfiguration.Instance.PopupBlockerConfigManager.AllowDir;
            VelleRa.ExtensionSetting.Allow aTemp;
            // Each allowed entry from the old popup blocker becomes one Allow element in the same
            // order.
            foreach (string s in strtemp)
            {
                aTemp = new VelleRa.ExtensionSetting.Allow();
                aTemp.Value = s;
                aColl.Add(aTemp);
            }
            _newExtensionSettingMgr.AllowUrlList = aColl;

            _newExtensionSettingMgr.IsAllowHttps
                = ClientConfiguration.Instance.PopupBlockerConfigManager.IsAllowHTTPS;
            _newExtensionSettingMgr.IsBlockPlaySound
                = ClientConfiguration.Instance.PopupBlockerConfigManager.IsBlockPlaySound;
            _newExtensionSettingMgr.IsPopupBlock
                = ClientConfiguration.Instance.PopupBlockerConfigManager.IsPopupBlock;
            _newExtensionSettingMgr.IsUseBand
                = ClientConfiguration.Instance.PopupBlockerConfigManager.IsBlockUseBand;
            _newExtensionSettingMgr.PopupLevel
                = ClientConfiguration.Instance.PopupBlockerConfigManager.BlockLevel.ToString();

            List<AliasInformation> aliasList =
                ClientConfiguration.Instance.GeneralSettingManager.GetAliasList();
            PakeCollection aliasColl = new PakeCollection();
            Pake pks;
            // Each alias maps its name to Name and its URL to Value.
            foreach (AliasInformation information in aliasList)
            {
                pks = new VelleRa.ExtensionSetting.Pake();
                pks.Name = information.AliasName;
                pks.Value = information.WebUrl;
                aliasColl.Add(pks);
            }
            _newExtensionSettingMgr.UrlNickName = aliasColl;

            // Initialized with an empty name here, whereas GetUserSetting initializes these two
            // managers with each login name before setting the same fields.
            _newApplySettingMgr.Initialize(string.Empty);

            _newCustomSettingMgr.Initialize(string.Empty);
            //default setting

            str = ClientConfiguration.Instance.GeneralSettingManager.GetSearchList();
            secoll = new SearchHistroyCollection();
            foreach (string s in str)
            {
                VelleRa.ApplySetting.SearchHistroy _search =
                    new VelleRa.ApplySetting.SearchHistroy();
                _search.SearchKey = s;
                // Each old search term is added to the history in list order.
                _newApplySettingMgr.AddSearchHistroy(s);
            }

            // ActivationNew is true only for the Active position; every other value maps to false.
            if (ClientConfiguration.Instance.GeneralSettingManager.OpenTabPosition == OpenPageStatus.Active)
            {
                _newCustomSettingMgr.ActivationNew = true;
            }
            else
            {
                _newCustomSettingMgr.ActivationNew = false;
            }

            currentSearchString = ClientConfiguration.Instance.GeneralSettingManager.GetCurrentSearchEngine();

            // A null or empty engine name keeps the value loaded by Initialize.
            if (!string.IsNullOrEmpty(currentSearchString))
            {
                _newCustomSettingMgr.CurrentSearchEngine = currentSearchString;
            }

            _newCustomSettingMgr.MaxPageCount
                = ClientConfiguration.Instance.GeneralSettingManager.MaxTabCount;
            _newCustomSettingMgr.OpenInputAtNew
                = ClientConfiguration.Instance.GeneralSettingManager.OpenInNewTabPage;
            _newCustomSettingMgr.PromptWhenCloseAllTabs
                = ClientConfiguration.Instance.GeneralSettingManager.PromptWhenCloseAllTabs;
            _newCustomSettingMgr.PromptWhenDisConnected
                = ClientConfiguration.Instance.GeneralSettingManager.PromptWhenDisConnected;
            _newCustomSettingMgr.PromptWhenExit
                = ClientConfiguration.Instance.GeneralSettingManager.PromptWhenExit;

            // General and extension managers are saved only here, so the per-user pass afterwards
            // changes just the custom and apply settings.
            _newCustomSettingMgr.Save();
            _newApplySettingMgr.Save();
            _newGeneralSettingMgr.Save();
            _newExtensionSettingMgr.Save();
        }

        /// <summary>
        /// 读取用户配置文件并分别设置各种Mgr
        /// 用户设置文件：登录名\应用程序设置\自定义设置
        /// </summary>
        /// <param name="str"></param>
        /// <param name="secoll"></param>
        /// <param name="currentSearchString"></param>
        private void GetUserSetting(ref string[] str, ref SearchHistroyCollection secoll, ref string currentSearchString)
        {
            // For each user, old config and both managers are reloaded under that name, the same
            // fields are copied, and both are saved; an exception mid-loop leaves earlier users
            // saved and reaches TranslateConfigSetting's catch, which clears _translateSuccess.
            foreach (LoginUserInfor infor in Loginlist)
            {
                ClientConfiguration.Instance.Initialize(infor.UserName);

                _newApplySettingMgr.Initialize(infor.UserName);

                _newCustomSettingMgr.Initialize(infor.UserName);

                //history
                str = ClientConfiguration.Instance.GeneralSettingManager.GetSearchList();
                secoll = new SearchHistroyCollection();
                foreach (string s in str)
                {
                    VelleRa.ApplySetting.SearchHistroy _search =
                        new VelleRa.ApplySetting.SearchHistroy();
                    _search.SearchKey = s;
                    _newApplySettingMgr.AddSearchHistroy(s);
                }
                //currentsearch

                if (ClientConfiguration.Instance.GeneralSettingManager.OpenTabPosition == OpenPageStatus.Active)
                {
                    _newCustomSettingMgr.ActivationNew = true;
                }
                else
                {
                    _newCustomSettingMgr.ActivationNew = false;
                }

                currentSearchString = ClientConfiguration.Instance.GeneralSettingManager.GetCurrentSearchEngine();

                // As in the defaults, an empty engine name leaves this user's loaded value in
                // place.
                if (!string.IsNullOrEmpty(currentSearchString))
                {
                    _newCustomSettingMgr.CurrentSearchEngine = currentSearchString;
                }

                _newCustomSettingMgr.MaxPageCount
                    = ClientConfiguration.Instance.GeneralSettingManager.MaxTabCount;
                _newCustomSettingMgr.OpenInputAtNew
                    = ClientConfiguration.Instance.GeneralSettingManager.OpenInNewTabPage;
                _newCustomSettingMgr.PromptWhenCloseAllTabs
                    = ClientConfiguration.Instance.GeneralSettingManager.PromptWhenCloseAllTabs;
                _newCustomSettingMgr.PromptWhenDisConnected
                    = ClientConfiguration.Instance.GeneralSettingManager.PromptWhenDisConnected;
                _newCustomSettingMgr.PromptWhenExit
                    = ClientConfiguration.Instance.GeneralSettingManager.PromptWhenExit;

                // Saved inside the loop, since the next iteration re-initializes both managers for
                // another user.
                _newCustomSettingMgr.Save();
                _newApplySettingMgr.Save();
            }
        }


    }
}
