/*
 * Keeps a local copy of the function data for three kinds, "tool", "tab" and "channel", refreshes
 * it from the server, and answers requests for the tab, tool and channel lists built from it.
 * Initialize registers this object for the three list commands through the controller and loads
 * the cached data file into _functionData. GetFunctionData sends CMD_GET_FUNCTIONS with the cached
 * version of each kind. GetFunctionDataComplete takes the reply, swaps each returned kind into
 * _functionData, downloads its resources, rewrites the cache file and raises update events. The
 * list commands read per-item metadata files, order the entries by SeqNo, and fall back to lists
 * built from bundled default data when the cached data gives nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Xml.Serialization;
using System.IO;


using VelleRa.Common;
using VelleRa.Base;
using VelleRa.GaldeVel;


using Brinovik.Platform.Share.GaldeVel;
using Brinovik.Platform.Share.GaldeVel.GetFunctions.Response;

using System.Xml;

namespace VelleRa
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets code in another application domain call this object
    /// through a proxy. Initialize must run first, because every other path uses _clientCtrlr or
    /// _functionData.
    /// </summary>
    public class FunctionDataReceiver : MarshalByRefObject, ICommandHandler
    {
        #region Propertys

        /// <summary>
        /// Controller used to register the list commands, send the functions request and raise the
        /// update events. Initialize sets it.
        /// </summary>
        PrimaryController _clientCtrlr = null;

        /// <summary>
        /// Bundled fallback data. LoadDefaultFile loads it on the first fallback request and keeps
        /// it for the life of the object, even when that load fails.
        /// </summary>
        Result _defaultFunctionData = null;

        /// <summary>
        /// Current function data. Initialize loads it from the cache file, and UpdateFunction edits
        /// it in place when a server reply arrives.
        /// </summary>
        Result _functionData = null;
        /// <summary>
        /// Returns the live object, so callers see later updates, and anything they change alters
        /// the cached state.
        /// </summary>
        public Result FunctionData
        {
            get
            {
                return _functionData;
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Type name read by FindFunctions. UpdateFunction assigns it just before the Find call
        /// that uses it, so the assignment and the call must stay together.
        /// </summary>
        string _key = string.Empty;

        /// <summary>
        /// The handler is registered before the cache is read, so registration stands even when
        /// loading fails.
        /// </summary>
        public void Initialize(PrimaryController clientCtrlr)
        {
            Stream stream = null;
            
            try
            {
                _clientCtrlr = clientCtrlr;
                RegisterCmd();

                // Creating the Result before reading means a missing file or a failed Load still
                // leaves _functionData non-null for the other methods.
                _functionData = new Result();

                // A null stream means there is no cached file. The object then starts with no
                // functions, and GetFunctionData sends empty version strings.
                stream = FileUtil.GetDataFile("functiondata.date");
                if (stream == null)
                {
                    _functionData = new Result();
                    return;
                }
                
                _functionData.Load(stream);

                stream.Close();
            }
            catch (Exception e)
            {
                if (_functionData == null)
                {
                    _functionData = new Result();
                }
                // The stream is closed on the error path as well, and a failure while closing is
                // logged on its own so the original error is still logged below.
                try
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                catch (Exception ex )
                {
                    BrinovikTrace.Error(ex.ToString());
                }
                
                // The error is logged and not rethrown, so Initialize always returns and the
                // object keeps the Result created above.
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// Builds the functions request with the cached version of each kind, or an empty string
        /// when that kind is absent. GetFunctionDataComplete receives the reply when the command
        /// completes.
        /// </summary>
        public void GetFunctionData()
        {
            AppCommandArgs args = new AppCommandArgs();

            // The one-argument overload returns null when the cached data has no Functions, so a
            // first run sends three empty versions.
            Function toolFun = GetFunctionByName("tool");
            args.AddData("toolsVersion" , toolFun==null?string.Empty:toolFun.Version);

            Function tabFun = GetFunctionByName("tab");
            args.AddData("tabsVersion", tabFun == null ? string.Empty : tabFun.Version);

            Function channelFun = GetFunctionByName("channel");
            args.AddData("channelVersion", channelFun == null ? string.Empty : channelFun.Version);


            AppCommand appCmd = new AppCommand(this, AppCmdID.CMD_GET_FUNCTIONS, args);
            appCmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetFunctionDataComplete));

            _clientCtrlr.Send(appCmd);
        }


        #endregion

        #region Private Methods


        /// <summary>
        /// Only the three list commands are routed to Excute. The reply to CMD_GET_FUNCTIONS
        /// reaches GetFunctionDataComplete through its completion handler.
        /// </summary>
        private void RegisterCmd()
        {
            _clientCtrlr.RegisterCmdSyncHandler(new uint[] { AppCmdID.CMD_GET_TABLIST ,AppCmdID.CMD_GET_TOOLLIST ,AppCmdID.CMD_GET_CHANNELLIST}, this);
        }


        /// <summary>
        /// Finds the first cached function whose Type equals name, or null when nothing is cached.
        /// GetFunctionData uses it only to read versions.
        /// </summary>
        Function GetFunctionByName(string name)
        {
            if (_functionData.Functions == null)
            {
                return null;
            }

            foreach (Function item in _functionData.Functions.Functions)
            {
                if (item.Type == name)
                {
                    return item;
                }
            }
            return null;
        }


        /// <summary>
        /// Linear search by Type over the given collection. The first match wins, so later entries
        /// of the same type are never returned, and a null collection throws.
        /// </summary>
        Function GetFunctionByName(FunctionCollection funCollection, string name)
        {
            foreach (Function item in funCollection)
            {
                if (item.Type == name)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the functions reply. Each kind that comes back with at least one item replaces
        /// its cached entry and has its resources downloaded. The cache file is rewritten and
        /// events raised only for kinds whose download reported true.
        /// </summary>
        void GetFunctionDataComplete(Hashtable htRes)
        {
            try
            {
                if (htRes == null)
                {
                    return;
                }

                // A missing CODE entry makes ToString throw. The outer catch then logs it, and
                // nothing in the cache changes.
                string code = htRes[CommandArgID.CODE].ToString();
                // Any code other than "200" is ignored, and the cached data stays as it is.
                if (code != "200")
                {
                    return;
                }

                bool isDirtryTool = false;
                bool isDirtryTab = false;
                bool isDirtryChannle = false;


                // A kind that is missing from the reply, or that has no items, keeps its cached
                // entry untouched.
                Result res = (Result)htRes[CommandArgID.RESULT];
                Function tempTool = GetFunctionByName(res.Functions.Functions, "tool");
                if (tempTool != null && tempTool.Items!=null && tempTool.Items.Count > 0)
                {
                    // The in-memory entry is replaced before the download runs. If the download
                    // reports false, the replacement stays in memory but is not written to the
                    // file unless another kind triggers a save.
                    UpdateFunction("tool", tempTool);
                    isDirtryTool = GetFunctionItemData(tempTool);
                }

                Function tempTab = GetFunctionByName(res.Functions.Functions, "tab");
                if (tempTab != null && tempTab.Items != null && tempTab.Items.Count > 0)
                {
                    UpdateFunction("tab", tempTab);
                    isDirtryTab = GetFunctionItemData(tempTab);
                }

                Function tempChannel = GetFunctionByName(res.Functions.Functions, "channel");
                if (tempChannel != null && tempChannel.Items != null && tempChannel.Items.Count > 0)
                {
                    UpdateFunction("channel", tempChannel);                    
                    isDirtryChannle = GetFunctionItemData(tempChannel);
                }



                // Example: tool and tab downloads return false and channel returns true. The file
                // is rewritten with all current data, and only the channel event is raised.
                if (!isDirtryTool && !isDirtryTab && !isDirtryChannle)
                {
                    return;
                }

                // The whole of _functionData is serialized, not only the changed kinds, and it
                // overwrites the file that Initialize reads.
                Stream stream = FileUtil.SaveDataFile("functiondata.date");
                XmlWriter xml = XmlWriter.Create(stream);

                _functionData.WriteTo(xml, string.Empty);
                // Closing the XmlWriter flushes its buffered output. This happens before the
                // underlying stream is closed, so nothing is lost.
                xml.Close();


                if (stream != null)
                {
                    stream.Close();
                }                

                // One event is raised for each kind whose download reported true. Listeners can
                // then send the matching list command to read the new entries.
                if (isDirtryTool)
                {
                    AppEventArgs eventArgs = new AppEventArgs();
                    AppEvent evt = new AppEvent(this, AppEventID.EVENT_TOOLFUNCTION_UPDATED, eventArgs);
                    _clientCtrlr.Raise(evt);
                }

                if (isDirtryTab)
                {
                    AppEventArgs eventArgs = new AppEventArgs();
                    AppEvent evt = new AppEvent(this, AppEventID.EVENT_TABFUNCTION_UPDATED, eventArgs);
                    _clientCtrlr.Raise(evt);
                }

                if (isDirtryChannle)
                {
                    AppEventArgs eventArgs = new AppEventArgs();
                    AppEvent evt = new AppEvent(this, AppEventID.EVENT_CHANNELFUNCTION_UPDATED, eventArgs);
                    _clientCtrlr.Raise(evt);
                }


            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// Predicate for Find. It compares against _key because a Predicate receives only the
        /// element, so the type being searched for has to come from a field.
        /// </summary>
        private bool FindFunctions(Function fun)
        {
            return fun.Type == _key;
        }

        /// <summary>
        /// Replaces the cached function of the given type with fun, or adds fun when no such
        /// function exists. An empty type or a null fun does nothing. Only the first match is
        /// removed, and the new entry goes to the end of the collection.
        /// </summary>
        private void UpdateFunction(string type, Function fun)
        {
            if (String.IsNullOrEmpty(type) || fun == null)
            {
                return;
            }

            // This must be set before Find, which calls FindFunctions.
            _key = type;
            if (_functionData.Functions!=null&& _functionData.Functions.Functions != null)
            {
                Function oldfun = _functionData.Functions.Functions.Find(FindFunctions);
                if (oldfun != null)
                { 
                    _functionData.Functions.Functions.Remove(oldfun);
                }
            }

            if (_functionData == null)
            {
                _functionData = new Result();
            }

            if (_functionData.Functions == null) 
            {
                _functionData.Functions = new Functions();
            }
            _functionData.Functions.Functions.Add(fun);
        }

        /// <summary>
        /// Gathers every item's Uri in order and passes the whole list to the resource manager in
        /// one call. Its boolean result is what marks the kind as changed in
        /// GetFunctionDataComplete.
        /// </summary>
        private bool GetFunctionItemData(Function fun)
        {
            List<string> items = new List<string>();
            foreach (Item item in fun.Items)
            {
                items.Add(item.Uri);
            }

            return InformationReceiveMgr.Instance.ResourceDataMgr.DownloadResource(items);

        }
        /// <summary>
        /// Attaches TABLIST to the command. The built-in defaults are used when nothing is cached,
        /// or when the built list is empty, for example because every metadata file is missing or
        /// fails to parse.
        /// </summary>
        void GetSideTabList(AppCommand cmd)
        {
            if (_functionData == null || _functionData.Functions == null || _functionData.Functions.Functions == null)
            {
                cmd.AddData(CommandArgID.TABLIST, GetDefaultSideTabList());
                return;
            }
            // Fun may be null when no "tab" entry is cached. GetSideTabList then returns an empty
            // list, which selects the defaults below.
            Function fun = GetFunctionByName(_functionData.Functions.Functions, "tab");

            List<BaseSideTabInfo> tablist = GetSideTabList(fun);

            if (tablist == null || tablist.Count == 0) {
                cmd.AddData(CommandArgID.TABLIST, GetDefaultSideTabList());
            }else
            {
                cmd.AddData(CommandArgID.TABLIST, tablist);
            }


        }

        /// <summary>
        /// Attaches TOOLLIST. This is the one list handler with its own catch: on an exception it
        /// attaches an empty list rather than the defaults, and it still reaches Complete in
        /// Excute.
        /// </summary>
        void GetToolList(AppCommand cmd)
        {
            try
            {
                if (_functionData == null || _functionData.Functions == null || _functionData.Functions.Functions == null)
                {
                    cmd.AddData(CommandArgID.TOOLLIST, GetDefaultToolList());
                    return;
                }
                Function fun = GetFunctionByName(_functionData.Functions.Functions, "tool");

                List<BaseToolInfo> toollist = GetToolList(fun);

                // GetToolList(Function) returns an empty list both when nothing parses and when
                // any single tool throws, so either case lands on the defaults.
                if (toollist == null || toollist.Count == 0)
                {
                    cmd.AddData(CommandArgID.TOOLLIST, GetDefaultToolList());
                }
                else
                {
                    cmd.AddData(CommandArgID.TOOLLIST, toollist);
                }



            }
            catch (Exception ex)
            {
                cmd.AddData(CommandArgID.TOOLLIST, new List<BaseToolInfo>());
                BrinovikTrace.Error(ex.ToString());
            }

        }
        /// <summary>
        /// Attaches CHANNELLIST from the cached "channel" entry, and falls back to the built-in
        /// channels when nothing is cached or the built list is empty.
        /// </summary>
        void GetChannelList(AppCommand cmd)
        {
            if (_functionData == null || _functionData.Functions == null || _functionData.Functions.Functions == null)
            {
                cmd.AddData(CommandArgID.CHANNELLIST,GetDefaultChannelInfoList());
                return;
            }
            Function fun = GetFunctionByName(_functionData.Functions.Functions, "channel");

            List<BaseChannelInfo> channellist = GetChannelInfoList(fun);

            if (channellist == null || channellist.Count == 0)
            {
                cmd.AddData(CommandArgID.CHANNELLIST, GetDefaultChannelInfoList());
            }
            else
            {
                cmd.AddData(CommandArgID.CHANNELLIST, channellist);
            }

           
        }


        /// <summary>
        /// Builds tabs from the bundled default data. It reads each item's metadata through
        /// GetDefaultMetaFile and resolves images and relative URLs under the default path.
        /// </summary>
        List<BaseSideTabInfo> GetDefaultSideTabList()
        {
            LoadDefaultFile();

            // If the default file could not be loaded, Functions stays null and callers get an
            // empty list.
            if (_defaultFunctionData == null || _defaultFunctionData.Functions == null)
            {
                return new List<BaseSideTabInfo>();
            }

            Function fun = GetFunctionByName(_defaultFunctionData.Functions.Functions, "tab");

            List<BaseSideTabInfo> list = new List<BaseSideTabInfo>();
            Function tabFun = fun;
            Stream stream = null;
            try
            {
                if (tabFun == null)
                {
                    return list;
                }

                // Parallel arrays pair each item's SeqNo key with its built entry. Example: SeqNo
                // 3, a failed item, SeqNo 1 gives keys [3,0,1] and entries [A,null,B]. Sorting
                // gives [0,1,3] and [null,B,A], and the null filter leaves [B,A].
                int iCount = tabFun.Items.Count;
                int[] sortitemsArray = new int[iCount];
                BaseSideTabInfo[] sortTempArray = new BaseSideTabInfo[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    try
                    {
                        Item item = tabFun.Items[i];
                        GaldeVel.Tab.Result result = new GaldeVel.Tab.Result();
                        stream = FileUtil.GetDefaultMetaFile(item.Uri);
                        // A missing metadata file skips the item. Its slot keeps key 0 and a null
                        // entry, which the filter after sorting removes.
                        if (stream == null)
                        {
                            continue;
                        }


                        result.Load(stream);

                        stream.Close();

                        BaseSideTabInfo tempResult = new BaseSideTabInfo();
                        // Boolean.Parse accepts only "True" or "False", ignoring case and
                        // surrounding whitespace. Any other value, or null, throws, and the
                        // per-item catch drops this tab.
                        tempResult.ForceDisplay = Boolean.Parse(result.Tab.IfForceDisplay);
                        tempResult.ForceSeq = Boolean.Parse(result.Tab.IfForceSeq);
                        tempResult.Id = result.Tab.Id;

                        tempResult.MdRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Tab.SelectedImage));
                        tempResult.MoRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Tab.MoImage));
                        tempResult.OrRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Tab.OrImage));

                        // True makes a relative URL resolve under DefaultFunPath, next to the
                        // bundled metadata for this item.
                        tempResult.TargetUrl = GetTabUrl(result.Tab.TargetUrl, item.Uri, true);
                        tempResult.BackupUrl = GetTabUrl(result.Tab.BackupUrl, item.Uri, true);
                        tempResult.Text = result.Tab.Text;

                        tempResult.Tip = result.Tab.Tip;
                        // A SeqNo that Convert.ToInt32 cannot convert throws here. The entry is
                        // never stored, so the tab is dropped.
                        sortitemsArray[i] = Convert.ToInt32(item.SeqNo);
                        sortTempArray[i] = tempResult;

                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }

                }

                // Array.Sort with a key array reorders both arrays by key. It is not a stable
                // sort, so entries with equal SeqNo can come out in any order.
                Array.Sort(sortitemsArray, sortTempArray);

                for (int i = 0; i < sortTempArray.Length; i++)
                {
                    if (sortTempArray[i] != null)
                    {
                        list.Add(sortTempArray[i]);
                    }
                }
            }
            catch (Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                BrinovikTrace.Error(e.ToString());
                return list;
            }


            return list;
        }
        /// <summary>
        /// Builds tools from the bundled default data. Unlike the tab and channel versions, it has
        /// no per-item catch. One failing item ends the loop, and an empty list is returned,
        /// because the list is only filled after sorting.
        /// </summary>
        List<BaseToolInfo> GetDefaultToolList() 
        {
            LoadDefaultFile();

            if (_defaultFunctionData == null || _defaultFunctionData.Functions == null)
            {
                return new List<BaseToolInfo>();
            }

            Function fun = GetFunctionByName(_defaultFunctionData.Functions.Functions,"tool");

            Function toolFun = fun;
            Stream stream = null;
            List<BaseToolInfo> list = new List<BaseToolInfo>();
            try
            {
                if (toolFun == null)
                {
                    return list;
                }

                int iCount = toolFun.Items.Count;
                int[] sortitemsArray = new int[iCount];
                BaseToolInfo[] sortTempArray = new BaseToolInfo[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    Item item = toolFun.Items[i];
                    VelleRa.GaldeVel.Tool.Result result = new VelleRa.GaldeVel.Tool.Result();
                    stream = FileUtil.GetDefaultMetaFile(item.Uri);
                    // A missing metadata file leaves a null slot with key 0, which is filtered out
                    // after the sort.
                    if (stream != null)
                    {
                        result.Load(stream);

                        stream.Close();

                        BaseToolInfo tempResult = new BaseToolInfo();
                        tempResult.ForceDisplay = Boolean.Parse(result.Tool.IfForceDisplay);
                        tempResult.ForceSeq = Boolean.Parse(result.Tool.IfForceSeq);
                        tempResult.Id = result.Tool.Id;
                        tempResult.MoRoamImage = new RoamImage(
                            ResUtil.GetDefaultImageFromFile(item.Uri, result.Tool.MoImage));
                        tempResult.OrRoamImage = new RoamImage(
                            ResUtil.GetDefaultImageFromFile(item.Uri, result.Tool.OrImage));
                        tempResult.RegistryPath = result.Tool.RegistryPath;
                        tempResult.SelectedRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Tool.SelectedImage));
                        tempResult.TargetUrl = result.Tool.TargetUrl;
                        tempResult.Text = result.Tool.Text;
                        tempResult.Tip = result.Tool.Tip;
                        // Tools have a RegistryPath and a SelectedRoamImage. Their TargetUrl is
                        // taken as written and is not resolved through GetTabUrl.
                        sortitemsArray[i] = System.Convert.ToInt32(item.SeqNo);
                        sortTempArray[i] = tempResult;
                    }
        
                }

                Array.Sort(sortitemsArray, sortTempArray);

                for (int i = 0; i < sortTempArray.Length; i++)
                {
                    if (sortTempArray[i] != null)
                    {
                        list.Add(sortTempArray[i]);
                    }
                }

            }
            catch (Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                BrinovikTrace.Error(e.ToString());
                return list;
            }

            return list;
        
        }

        /// <summary>
        /// Builds channels from the bundled default data. A failure in one item is logged and drops
        /// only that item.
        /// </summary>
        List<BaseChannelInfo> GetDefaultChannelInfoList()
        {
            LoadDefaultFile();

            if (_defaultFunctionData == null || _defaultFunctionData.Functions == null)
            {
                return new List<BaseChannelInfo>();
            }
            Function fun = GetFunctionByName(_defaultFunctionData.Functions.Functions, "channel");

            Function channelFun = fun;
            List<BaseChannelInfo> list = new List<BaseChannelInfo>();
            Stream stream = null;
            try
            {
                if (channelFun == null)
                {
                    return list;
                }
                int iCount = channelFun.Items.Count;
                int[] sortitemsArray = new int[iCount];
                BaseChannelInfo[] sortTempArray = new BaseChannelInfo[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    try
                    {
                        Item item = channelFun.Items[i];
                        GaldeVel.Channel.Result result = new GaldeVel.Channel.Result();

                        stream = FileUtil.GetDefaultMetaFile(item.Uri);

                        result.Load(stream);

                        stream.Close();

                        BaseChannelInfo tempResult = new BaseChannelInfo();
                        tempResult.ForceDisplay = Boolean.Parse(result.Channel.IfForceDisplay);
                        tempResult.ForceSeq = Boolean.Parse(result.Channel.IfForceSeq);
                        tempResult.Id = result.Channel.Id;
                        tempResult.MdRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Channel.SelectedImage));
                        tempResult.MoRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Channel.MoImage));
                        tempResult.OrRoamImage = new RoamImage(ResUtil.GetDefaultImageFromFile(item.Uri, result.Channel.OrImage));
                        tempResult.TargetUrl = result.Channel.TargetUrl;
                        tempResult.Text = result.Channel.Text;
                        tempResult.Tip = result.Channel.Tip;
                        // The SeqNo key is stored only after the entry is fully built, so a failed
                        // item keeps key 0 and a null slot.
                        sortitemsArray[i] = Convert.ToInt32(item.SeqNo);
                        sortTempArray[i] = tempResult;

                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }

                }

                Array.Sort(sortitemsArray, sortTempArray);

                for (int i = 0; i < sortTempArray.Length; i++)
                {
                    if (sortTempArray[i] != null)
                    {
                        list.Add(sortTempArray[i]);
                    }
                }
            }
            catch (Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                BrinovikTrace.Error(e.ToString());
                return list;
            }


            return list;
        }


        /// <summary>
        /// Loads the bundled function data once. _defaultFunctionData is assigned before reading,
        /// so a missing or unreadable default file is never retried, and later calls see an empty
        /// Result.
        /// </summary>
        private void LoadDefaultFile()
        {

            Stream stream = null;
            try
            {
                if (_defaultFunctionData != null)
                {
                    return;
                }
                _defaultFunctionData = new Result();

                // The file name is appended directly to DefaultFunPath, with no separator added.
                string defaultfunpath = ClientStaticDefine.DefaultFunPath+"functiondata.date";

                stream = FileUtil.GetDefaultDataFile(defaultfunpath);

                if (stream != null)
                {
                    _defaultFunctionData.Load(stream);

                    stream.Close();
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
            finally
            {
                
                    if (stream != null)
                    {
                        stream.Close();
                    }
                
            }
        }

        
        /// <summary>
        /// Builds channels from downloaded data, using GetMetaFile and GetImageFromFile instead of
        /// the default variants. An item is skipped when its file is missing, when it has no
        /// Channel, or when it throws.
        /// </summary>
        public List<BaseChannelInfo> GetChannelInfoList(Function fun)
        {
            List<BaseChannelInfo> list = new List<BaseChannelInfo>();
            Stream stream = null;
            try
            {
                if (fun == null)
                {
                    return list;
                }
                int iCount = fun.Items.Count;
                int[] sortitemsArray = new int[iCount];
                BaseChannelInfo[] sortTempArray = new BaseChannelInfo[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    try
                    {
                        Item item = fun.Items[i];                        
                        GaldeVel.Channel.Result result = new GaldeVel.Channel.Result();

                        stream =  FileUtil.GetMetaFile(item.Uri);                        
                        if (stream == null)
                        {
                            continue;
                        }
                        result.Load(stream);

                        stream.Close();

                        // Result was constructed above and is never null here. Items whose
                        // metadata produced no Channel are skipped, leaving a null slot.
                        if (result == null || result.Channel == null)
                        {
                            continue;
                        }
                        BaseChannelInfo tempResult = new BaseChannelInfo();
                        tempResult.ForceDisplay = Boolean.Parse(result.Channel.IfForceDisplay);
                        tempResult.ForceSeq = Boolean.Parse(result.Channel.IfForceSeq);
                        tempResult.Id = result.Channel.Id;                        
                        tempResult.MdRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Channel.SelectedImage));
                        tempResult.MoRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Channel.MoImage));
                        tempResult.OrRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Channel.OrImage));
                        tempResult.TargetUrl = result.Channel.TargetUrl;
                        tempResult.Text = result.Channel.Text;
                        tempResult.Tip = result.Channel.Tip;
                        sortitemsArray[i] = Convert.ToInt32(item.SeqNo);
                        sortTempArray[i] = tempResult;

                    }
                    catch (Exception ex)
                    {
                        // The stream is closed here too, because an exception in Load leaves it
                        // open.
                        if (stream != null)
                        {
                            stream.Close();
                        }
                        BrinovikTrace.Error(ex.ToString());
                    }
 
                } 
                
                // Both arrays are sorted by SeqNo, and skipped items, with key 0 and a null entry,
                // are removed by the loop below.
                Array.Sort(sortitemsArray, sortTempArray);

                for (int i = 0; i < sortTempArray.Length; i++)
                {
                    if (sortTempArray[i] != null)
                    {
                        list.Add(sortTempArray[i]);
                    }
                }
            }
            catch(Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                BrinovikTrace.Error(e.ToString());
                return list;
            }


            return list;
        }
        /// <summary>
        /// Builds tabs from downloaded data. Relative target and backup URLs resolve under the user
        /// data res directory, and missing, empty or failing items are skipped.
        /// </summary>
        public List<BaseSideTabInfo> GetSideTabList(Function fun)
        {
            List<BaseSideTabInfo> list = new List<BaseSideTabInfo>();
            Stream stream = null;
            try
            {
                if (fun == null)
                {
                    return list;
                }
                int iCount = fun.Items.Count;
                int[] sortitemsArray = new int[iCount];
                BaseSideTabInfo[] sortTempArray = new BaseSideTabInfo[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    try
                    {
                        Item item = fun.Items[i];                       
                        GaldeVel.Tab.Result result = new GaldeVel.Tab.Result();
                        stream =  FileUtil.GetMetaFile(item.Uri);                        
                        if (stream == null)
                        {
                            continue;
                        }
                        result.Load(stream);

                        stream.Close();

                        if (result == null || result.Tab == null)
                        {
                            continue;
                        }
                        BaseSideTabInfo tempResult = new BaseSideTabInfo();
                        tempResult.ForceDisplay = Boolean.Parse(result.Tab.IfForceDisplay);
                        tempResult.ForceSeq = Boolean.Parse(result.Tab.IfForceSeq);
                        tempResult.Id = result.Tab.Id;

                        tempResult.MdRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Tab.SelectedImage));
                        tempResult.MoRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Tab.MoImage));
                        tempResult.OrRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Tab.OrImage));

                        // False selects the user data location. A null TargetUrl or BackupUrl
                        // makes GetTabUrl throw, and the item is dropped.
                        tempResult.TargetUrl = this.GetTabUrl(result.Tab.TargetUrl, item.Uri, false);
                        tempResult.BackupUrl = this.GetTabUrl(result.Tab.BackupUrl, item.Uri, false);
                        tempResult.Text = result.Tab.Text;

                        tempResult.Tip = result.Tab.Tip;
                        sortitemsArray[i] = Convert.ToInt32(item.SeqNo);
                        sortTempArray[i] = tempResult;

                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }
 
                } 
                
                Array.Sort(sortitemsArray, sortTempArray);

                for (int i = 0; i < sortTempArray.Length; i++)
                {
                    if (sortTempArray[i] != null)
                    {
                        list.Add(sortTempArray[i]);
                    }
                }
            }
            catch(Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                BrinovikTrace.Error(e.ToString());
                return list;
            }


            return list;
        }

        private string GetTabUrl(string str, string uri, bool isDefault)
        {
            bool isRes = false;

            // A null str throws here, so callers rely on their per-item catch.
            if (str.IndexOf("://") <0 )
            {
                isRes = true;
            }
            string url = str;

            if (!isRes)
            {
                return url;
            }
            if (isDefault)
            {
                url = "file:///" + ClientStaticDefine.DefaultFunPath + uri+ "\\" + str;
            }
            else
            {
                url = "file:///" + ClientStaticDefine.CommonUserDataDirectory + "\\res\\" + uri + "\\" + str;
            }


            return url;
        }
        /// <summary>
        /// Builds tools from downloaded data. Missing files and metadata without Tool are skipped,
        /// but there is no per-item catch. A single exception, for example from Boolean.Parse,
        /// abandons all tools and returns an empty list, which makes the tool handler use the
        /// defaults.
        /// </summary>
        public List<BaseToolInfo> GetToolList(Function fun)
        {
            List<BaseToolInfo> list = new List<BaseToolInfo>();
            Stream stream = null;
            try
            {
                if (fun == null)
                {
                    return list;
                }
                int iCount = fun.Items.Count;
                int[] sortitemsArray = new int[iCount];
                BaseToolInfo[] sortTempArray = new BaseToolInfo[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    Item item = fun.Items[i];                    
                    GaldeVel.Tool.Result result = new GaldeVel.Tool.Result();
                    stream = FileUtil.GetMetaFile(item.Uri);                    
                    if (stream != null)
                    {
                        result.Load(stream);

                        stream.Close();

                        // Result is never null here. Items without a Tool element leave a null
                        // slot, which the loop after the sort removes.
                        if (result != null && result.Tool != null)
                        {
                            BaseToolInfo tempResult = new BaseToolInfo();
                            tempResult.ForceDisplay = Boolean.Parse(result.Tool.IfForceDisplay);
                            tempResult.ForceSeq = Boolean.Parse(result.Tool.IfForceSeq);
                            tempResult.Id = result.Tool.Id;
                            tempResult.MoRoamImage = new RoamImage(
                                ResUtil.GetImageFromFile(item.Uri, result.Tool.MoImage));
                            tempResult.OrRoamImage = new RoamImage(
                                ResUtil.GetImageFromFile(item.Uri, result.Tool.OrImage));
                            tempResult.RegistryPath = result.Tool.RegistryPath;
                            tempResult.SelectedRoamImage = new RoamImage(ResUtil.GetImageFromFile(item.Uri, result.Tool.SelectedImage));
                            tempResult.TargetUrl = result.Tool.TargetUrl;
                            tempResult.Text = result.Tool.Text;
                            tempResult.Tip = result.Tool.Tip;
                            sortitemsArray[i] = Convert.ToInt32(item.SeqNo);
                            sortTempArray[i] = tempResult;
                        }
  
                    }
                  
                }

                // Both arrays are reordered by SeqNo. Entries with equal keys have no guaranteed
                // order.
                Array.Sort(sortitemsArray, sortTempArray);

                for (int i = 0; i < sortTempArray.Length; i++)
                {
                    if (sortTempArray[i] != null)
                    {
                        list.Add(sortTempArray[i]);
                    }
                }
            }
            catch (Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                BrinovikTrace.Error(e.ToString());
                return list;
            }


            return list;
        }

        #endregion





        #region ICommandHandler 成员
        
        /// <summary>
        /// Runs the list builder for the command, which attaches its list to appCmd, then completes
        /// the command. An unknown command ID is completed with no data attached.
        /// </summary>
        void ICommandHandler.Excute(AppCommand appCmd)
        {

            try
            {
                switch (appCmd.CommandID)
                {
                    case AppCmdID.CMD_GET_CHANNELLIST:
                        {
                            GetChannelList(appCmd);
                        }
                        break;
                    case AppCmdID.CMD_GET_TABLIST:
                        {
                            GetSideTabList(appCmd);
                        }
                        break;
                    case AppCmdID.CMD_GET_TOOLLIST:
                        {
                            GetToolList(appCmd);
                        }
                        break;
                    default:
                        break;
                        
                }
                // Complete runs after the list has been attached, so the result is present when
                // completion is signalled. If a builder throws, Complete is skipped and the error
                // is only logged.
                appCmd.Complete();
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
            
            
        }

        #endregion
    }
}
